/*
 * Advisor summary with both ids, name, email and client counts. Routes and pages look advisors up
 * by PublicId.
 */
namespace AssetManagement.Core.Models.Users
{
    public class AdvisorModel
    {
        public int Id { get; set; }
        public int PublicId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public int ClientCountLive { get; set; }
        public int ClientCountPending { get; set; }
    }
}
