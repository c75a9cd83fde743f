/*
 * Rating group with three step methods that each return Excellent without consulting any data.
 * None of them calls UpdateWithPartialRating, so the group's own rating stays unchanged.
 */
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Service.Business.TaskManagement
{
    public class RatingDatabaseInformation : RatingGroup
    {
        public RatingValue RatingStepDatabaseReleaseInformation()
        {
            return RatingValue.Excellent;
        }

        public RatingValue RatingStepDatabaseSettingsInformation()
        {
            return RatingValue.Excellent;
        }

        public RatingValue RatingStepCompanyDatabaseStatistic()
        {
            return RatingValue.Excellent;
        }
    }
}
