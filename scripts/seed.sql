-- First user of a new database: "admin" with the password "Admin@123", in the role Administrators.
-- PasswordHash is in ASP.NET Identity's format (0x00, 16-byte salt, PBKDF2-HMAC-SHA1 subkey of 1000 iterations).
INSERT INTO "AspNetRoles" ("Id", "Name", "Description", "IsSystemRole")
SELECT 'administrators', 'Administrators', 'Quản trị hệ thống', true
WHERE NOT EXISTS (SELECT 1 FROM "AspNetRoles" WHERE "Name" = 'Administrators');

INSERT INTO "AspNetUsers" ("Id", "UserName", "Email", "PasswordHash", "SecurityStamp", "FullName", "IsSuperUser", "IsApproved", "IsDeleted", "EmailConfirmed", "LockoutEnabled", "AccessFailedCount")
SELECT 'admin', 'admin', 'admin@waterresource.local', 'ACzgaps5B2VAtpz6RqDnrQIHr5XM0Qi2MIjoZt2+KW9iJdzGAQ7O1rJHrsIeWwmVCA==', 'seed', 'Administrator', false, true, false, true, false, 0
WHERE NOT EXISTS (SELECT 1 FROM "AspNetUsers");

INSERT INTO "AspNetUserRoles" ("UserId", "RoleId")
SELECT 'admin', "Id" FROM "AspNetRoles" WHERE "Name" = 'Administrators'
  AND EXISTS (SELECT 1 FROM "AspNetUsers" WHERE "Id" = 'admin')
  AND NOT EXISTS (SELECT 1 FROM "AspNetUserRoles" WHERE "UserId" = 'admin');

-- The right that permissions are saved with (PermissionService.Save reads it by RightId; "VIEW" is the code the services check).
INSERT INTO "Functions" ("PermitCode", "PermitName", "DisplayOrder", "Status")
SELECT 'VIEW', 'Xem', 1, true
WHERE NOT EXISTS (SELECT 1 FROM "Functions" WHERE "PermitCode" = 'VIEW');
