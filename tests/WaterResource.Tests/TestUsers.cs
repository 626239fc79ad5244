using System.Linq;
using WaterResource.Data.Entity;

namespace WaterResource.Tests
{
    // The users the tests act as, in the test database: "tester" (Administrators), "guest" (Guest), "boss" (Super Users).
    public static class TestUsers
    {
        /// <summary>
        /// Static, so the database is checked once per test process; later calls return at once.
        /// </summary>
        private static bool made;

        public static void Ensure()
        {
            if (made)
            {
                return;
            }
            using (var db = new Entities())
            {
                Add(db, "tester", "Administrators");
                Add(db, "guest", "Guest");
                Add(db, "boss", "Super Users");
                db.SaveChanges();
            }
            made = true;
        }

        /// <summary>
        /// Each row is added only when absent, so repeated runs against the same database insert no
        /// duplicates.
        /// </summary>
        private static void Add(Entities db, string userName, string roleName)
        {
            if (!db.AspNetRoles.Any(x => x.Name == roleName))
            {
                // The role Id is the name in lower case with spaces removed, so "Super Users"
                // becomes "superusers"; the user-role link below must use the same form.
                db.AspNetRoles.Add(new AspNetRole { Id = roleName.ToLower().Replace(" ", ""), Name = roleName });
            }
            if (!db.AspNetUsers.Any(x => x.UserName == userName))
            {
                db.AspNetUsers.Add(new AspNetUser { Id = userName, UserName = userName, FullName = userName, IsApproved = true, IsDeleted = false });
                // The role link is added only with a new user, so an existing user keeps the roles
                // it already has.
                db.AspNetUserRoles.Add(new AspNetUserRole { UserId = userName, RoleId = roleName.ToLower().Replace(" ", "") });
            }
        }

        // A short unique text that marks the records one test makes in the shared database.
        public static string Tag()
        {
            // The first 8 hex digits of a GUID give about 4.3 billion values, all in lower case.
            return System.Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static void SignIn(string userName)
        {
            // Ensure runs first so the named user exists before signing in.
            Ensure();
            WebContext.SignIn(userName);
        }
    }
}
