/*
 * Plain holder of an admin flag and company, department and location id strings.
 */
namespace eTimeMate_Library.ClassObj
{
    public class SystemUser
    {
        public bool IsAdmin { get; set; }
        public string strCompanyIds { get; set; }
        public string DepartmentIds { get; set; }
        public string LocationIds { get; set; }
    }
}
