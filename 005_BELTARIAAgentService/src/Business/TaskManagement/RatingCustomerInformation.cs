/*
 * Rating group with one step method that returns Excellent and leaves the stored group rating
 * untouched.
 */
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Service.Business.TaskManagement
{
    public class RatingCustomerInformation:RatingGroup
    {

        public RatingValue RatingStepCustomerInformation()
        {
            return RatingValue.Excellent;
        }

    }
}
