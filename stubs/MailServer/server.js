// Stand-in for the SMTP server that EmailService names (smtp.gmail.com, not reachable here),
// written for this project: STARTTLS + AUTH (PLAIN/LOGIN, any user/password), and every
// received message is stored as a raw RFC 822 .eml file, one per recipient, in MAIL_DIR.
'use strict';
const fs = require('fs');
const path = require('path');
const { SMTPServer } = require('smtp-server');

const port = Number(process.env.MAIL_PORT || 2525);
const dir = path.resolve(process.env.MAIL_DIR || path.join(__dirname, '..', '..', 'run', 'mail'));
if (!process.env.MAIL_KEY || !process.env.MAIL_CERT) {
  console.error('MAIL_KEY and MAIL_CERT must name the TLS key and certificate files');
  process.exit(1);
}
fs.mkdirSync(dir, { recursive: true });
let count = 0;

const server = new SMTPServer({
  secure: false, // plain connection, upgraded by STARTTLS
  key: fs.readFileSync(process.env.MAIL_KEY),
  cert: fs.readFileSync(process.env.MAIL_CERT),
  // Mono's SmtpClient does STARTTLS with SslProtocols.Default (TLS 1.0), whose MD5+SHA1
  // handshake signature OpenSSL 3 only allows at security level 0.
  minVersion: 'TLSv1',
  ciphers: 'DEFAULT@SECLEVEL=0',
  authMethods: ['PLAIN', 'LOGIN'],
  authOptional: false, // MAIL FROM needs AUTH first
  allowInsecureAuth: false, // AUTH only after STARTTLS
  onAuth(auth, session, callback) {
    console.log(`${new Date().toISOString()} AUTH ${auth.method} user=${auth.username}`);
    callback(null, { user: auth.username });
  },
  onData(stream, session, callback) {
    const chunks = [];
    stream.on('data', (chunk) => chunks.push(chunk));
    stream.on('error', callback);
    stream.on('end', () => {
      const raw = Buffer.concat(chunks);
      const from = session.envelope.mailFrom ? session.envelope.mailFrom.address : '';
      for (const rcpt of session.envelope.rcptTo) {
        const file = path.join(dir, `${Date.now()}-${++count}.eml`);
        fs.writeFileSync(file, raw);
        console.log(`${new Date().toISOString()} user=${session.user} from=${from} to=${rcpt.address} -> ${file}`);
      }
      callback(null, 'Message stored');
    });
  },
});

server.on('error', (err) => {
  console.error('SMTP error:', err.message);
  if (err.code === 'EADDRINUSE' || err.code === 'EACCES') process.exit(1);
});
server.listen(port, '127.0.0.1', () => console.log(`Mail server on 127.0.0.1:${port}, storing in ${dir}`));
