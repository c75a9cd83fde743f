/*
 * Rating group whose two step methods each return Excellent without checking anything and never
 * touch the group's stored rating.
 */
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Service.Business.TaskManagement
{
    public class RatingBusinessOneInformation:RatingGroup
    {

     

        public RatingValue RatingStepB1Information()
        {
            return RatingValue.Excellent;
        }

        public RatingValue RatingStepAddonInformation()
        {
            return RatingValue.Excellent;
        }
    }
}
