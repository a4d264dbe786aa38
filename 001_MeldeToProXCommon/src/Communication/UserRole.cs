/*
 * User roles numbered from Unknown at -1 to CustomerAdmin at 5.
 */
using System.Web;

namespace MeldeTo.ProX.Common.Communication
{
    public enum UserRole
    {
        Unknown = -1,
        Component = 0,
        RegularUser = 1,
        DepartmentManager = 2,
        SuperUser = 3,
        Customer = 4,
        CustomerAdmin = 5,
        /// <summary>
        /// Aliases share values, so SYSTEM_ADMIN equals SuperUser and Administrator equals
        /// DepartmentManager, and each such pair compares equal.
        /// </summary>
        SYSTEM_ADMIN = SuperUser,
        ACCOUNT_ADMIN = DepartmentManager,
        Administrator = DepartmentManager
    }
}
