using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Business;
using BELTARIA.Agent.Common.Logging;


namespace BELTARIA.Agent.Service.Business.TaskManagement
{
	/// <summary>
	/// Both steps always return RatingValue.Excellent; neither reads any hardware or disk data.
	/// </summary>
	public class RatingHardwareInformation : RatingGroup
	{
		public RatingValue RatingStepHardwareInformation()
		{			
			return RatingValue.Excellent;
		}

		public RatingValue RatingStepDiskspaceInformation()
		{
			return RatingValue.Excellent;
		}
	}
}
