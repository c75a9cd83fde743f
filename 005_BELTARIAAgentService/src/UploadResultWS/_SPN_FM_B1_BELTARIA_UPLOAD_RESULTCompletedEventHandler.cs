using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace BELTARIA.Agent.Service.UploadResultWS
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	public delegate void _SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompletedEventHandler(object sender, _SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompletedEventArgs e);
}
