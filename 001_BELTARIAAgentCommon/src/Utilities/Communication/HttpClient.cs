/*
 * Declares an HttpClient class in this namespace that has no members.
 */
namespace BELTARIA.Agent.Common.Utilities.Communication
{
    public class HttpClient
    {
    }
}
