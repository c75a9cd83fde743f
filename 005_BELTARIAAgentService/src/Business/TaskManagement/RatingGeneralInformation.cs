/*
 * Rating group whose single step method returns Excellent and does not alter the stored group
 * rating.
 */
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Service.Business.TaskManagement
{
    /// <summary>
    /// General Information rating
    /// </summary>
    public class RatingGeneralInformation : RatingGroup
    {


        public RatingValue RatingStepGeneralInformation()
        {
            return RatingValue.Excellent;
        }
    }
}
