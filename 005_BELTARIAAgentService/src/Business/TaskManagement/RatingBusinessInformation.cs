/*
 * Declares RatingBusinessInformation as a RatingGroup subclass that adds no members of its own.
 */
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.Business;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Service.Business.TaskManagement
{
	public class RatingBusinessInformation : RatingGroup
	{
        }
	
}
