// Stands in for the SAP backend SOAP service that the agent's BackendProxy calls
// (doc/literal SOAP 1.1, namespace urn:sap-com:document:sap:rfc:functions):
//   _-SPN_-FM_B1_BELTARIA_GET_TASKLIST  lists the task files of a folder: GUID, status text, version
//   _-SPN_-FM_B1_BELTARIA_GET_TASK      sends the task template of a GUID (base64)
//   _-SPN_-FM_B1_BELTARIA_UPLOAD_RESULT stores the result it is sent in a folder
// Task files are task definition XML files (/Definition/Tasks/Task/General). Those in <taskFolder> are
// listed as "Published", those in <taskFolder>/Invalid as "Invalid". A request is refused (HTTP 401)
// unless it logs on (HTTP basic) with the user and password given here and names the S number as IV_USER.
//
// Usage: Backend <port|prefix> <taskFolder> <uploadFolder> <user> <password> <sNumber>
//   e.g. mono stubs/Backend/bin/Backend.exe 18089 tasks uploads S0001234567 secret S0001234567
//   serves http://127.0.0.1:18089/ (any path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace BELTARIA.Stubs.Backend
{
    public static class Program
    {
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string RfcNs = "urn:sap-com:document:sap:rfc:functions";
        private const string OpPrefix = "_-SPN_-FM_B1_BELTARIA_";

        private static string taskFolder;
        private static string uploadFolder;
        private static string user;
        private static string password;
        private static string sNumber;

        public static int Main(string[] args)
        {
            if (args.Length != 6)
            {
                Console.Error.WriteLine("Usage: Backend <port|prefix> <taskFolder> <uploadFolder> <user> <password> <sNumber>");
                return 2;
            }
            int port;
            string prefix = int.TryParse(args[0], out port) ? string.Format("http://127.0.0.1:{0}/", port) : args[0];
            taskFolder = Path.GetFullPath(args[1]);
            uploadFolder = Path.GetFullPath(args[2]);
            user = args[3];
            password = args[4];
            sNumber = args[5];
            Directory.CreateDirectory(uploadFolder);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.AuthenticationSchemes = AuthenticationSchemes.Basic;
            listener.Realm = "SAP backend";
            listener.Start();
            Console.WriteLine("Backend stand-in listening on {0}, tasks {1}, uploads {2}", prefix, taskFolder, uploadFolder);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try
                    {
                        Reply(context, 500, Fault(ex.Message));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlElement body = request.DocumentElement["Body", SoapNs];
            XmlElement call = body == null ? null : FirstElement(body);
            if (call == null || call.NamespaceURI != RfcNs || !call.LocalName.StartsWith(OpPrefix))
            {
                Reply(context, 500, Fault("Unknown request"));
                return;
            }
            string operation = call.LocalName.Substring(OpPrefix.Length);
            Console.WriteLine("{0} {1}", DateTime.Now.ToString("s"), operation);

            HttpListenerBasicIdentity identity = context.User == null ? null : context.User.Identity as HttpListenerBasicIdentity;
            if (identity == null || identity.Name != user || identity.Password != password || Param(call, "IV_USER") != sNumber)
            {
                Console.WriteLine("  refused: user {0}, IV_USER {1}", identity == null ? "(none)" : identity.Name, Param(call, "IV_USER"));
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"SAP backend\"");
                Reply(context, 401, Fault("Not authorized"));
                return;
            }

            List<KeyValuePair<string, object>> outputs;
            switch (operation)
            {
                case "GET_TASKLIST":
                    outputs = GetTaskList();
                    break;
                case "GET_TASK":
                    outputs = GetTask(Param(call, "IV_TASK_GUID"));
                    break;
                case "UPLOAD_RESULT":
                    outputs = UploadResult(Param(call, "IV_RESULT"));
                    break;
                default:
                    Reply(context, 500, Fault("Unknown operation " + operation));
                    return;
            }
            Reply(context, 200, Response(call.LocalName + ".Response", outputs));
        }

        #region operations

        private static List<KeyValuePair<string, object>> GetTaskList()
        {
            List<string[]> items = new List<string[]>();
            foreach (TaskFile task in TaskFiles())
            {
                items.Add(new string[] { task.Guid, task.Status, task.Version });
            }
            return Outputs("S", string.Format("{0} tasks", items.Count), "OV_TASKLIST", items);
        }

        private static List<KeyValuePair<string, object>> GetTask(string guid)
        {
            foreach (TaskFile task in TaskFiles())
            {
                if (task.Status == "Published" && task.Guid.PadLeft(10, '0') == (guid ?? "").PadLeft(10, '0'))
                {
                    StringBuilder template = new StringBuilder();
                    using (XmlWriter writer = XmlWriter.Create(template, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    {
                        writer.WriteStartElement("task_template_content");
                        writer.WriteStartElement("head");
                        writer.WriteElementString("task_name", task.Name);
                        writer.WriteElementString("task_guid", task.Guid);
                        writer.WriteElementString("task_version", task.Version);
                        writer.WriteEndElement();
                        writer.WriteStartElement("attachments");
                        writer.WriteStartElement("attachment_volume");
                        writer.WriteAttributeString("mime_type", "text/xml");
                        writer.WriteString(File.ReadAllText(task.Path));
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    return Outputs("S", "Task " + task.Guid, "OV_TASK_DATA", Convert.ToBase64String(Encoding.UTF8.GetBytes(template.ToString())));
                }
            }
            return Outputs("E", string.Format("Task {0} not found", guid), "OV_TASK_DATA", "");
        }

        private static List<KeyValuePair<string, object>> UploadResult(string resultBase64)
        {
            byte[] data;
            string taskGuid, resultId;
            try
            {
                data = Convert.FromBase64String(resultBase64 ?? "");
                XmlDocument result = new XmlDocument();
                result.LoadXml(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'));
                taskGuid = result.SelectSingleNode("/TASKRESULT/TASKGUID").InnerText.Trim();
                resultId = result.SelectSingleNode("/TASKRESULT/RESULTID").InnerText.Trim();
            }
            catch (Exception ex)
            {
                return Outputs("E", "Invalid result: " + ex.Message, null, null);
            }
            string file = Path.Combine(uploadFolder, string.Format("{0}_{1}.xml", taskGuid, resultId));
            File.WriteAllBytes(file, data);
            Console.WriteLine("  stored {0}", file);
            return Outputs("S", string.Format("Result {0} of task {1} received", resultId, taskGuid), null, null);
        }

        #endregion

        #region task files

        private class TaskFile
        {
            public string Path, Status, Guid, Version, Name;
        }

        /// <summary>
        /// The task files of the folder (Published) and of its Invalid subfolder. The GUID is the
        /// task's ReferredTaskID, else its GUID; the version is General/Version as four digits.
        /// </summary>
        private static List<TaskFile> TaskFiles()
        {
            List<TaskFile> tasks = new List<TaskFile>();
            AddTaskFiles(tasks, taskFolder, "Published");
            AddTaskFiles(tasks, System.IO.Path.Combine(taskFolder, "Invalid"), "Invalid");
            return tasks;
        }

        private static void AddTaskFiles(List<TaskFile> tasks, string folder, string status)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string path in Directory.GetFiles(folder, "*.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                XmlNode general = doc.SelectSingleNode("/Definition/Tasks/Task/General");
                if (general == null)
                {
                    Console.Error.WriteLine("Not a task file, skipped: " + path);
                    continue;
                }
                string guid = Text(general, "ReferredTaskID");
                tasks.Add(new TaskFile
                {
                    Path = path,
                    Status = status,
                    Guid = string.IsNullOrEmpty(guid) ? Text(general, "GUID") : guid,
                    Version = Text(general, "Version").PadLeft(4, '0'),
                    Name = Text(general, "Name"),
                });
            }
        }

        private static string Text(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? "" : child.InnerText.Trim();
        }

        #endregion

        #region SOAP

        private static XmlElement FirstElement(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlElement)
                {
                    return (XmlElement)child;
                }
            }
            return null;
        }

        private static string Param(XmlElement call, string name)
        {
            foreach (XmlNode child in call.ChildNodes)
            {
                if (child is XmlElement && child.LocalName == name)
                {
                    return child.InnerText;
                }
            }
            return null;
        }

        private static List<KeyValuePair<string, object>> Outputs(string flag, string message, string name, object value)
        {
            List<KeyValuePair<string, object>> outputs = new List<KeyValuePair<string, object>>();
            outputs.Add(new KeyValuePair<string, object>("OV_RETURN_FLAG", flag));
            outputs.Add(new KeyValuePair<string, object>("OV_RETURN_MSG", message));
            if (name != null)
            {
                outputs.Add(new KeyValuePair<string, object>(name, value));
            }
            return outputs;
        }

        /// <summary>
        /// The wrapped response element with unqualified children; a list of string[] becomes a
        /// table of item rows (TASK_GUID, STATUS_CURRENT_TEXT, VERSION).
        /// </summary>
        private static string Response(string element, List<KeyValuePair<string, object>> outputs)
        {
            return Envelope(writer =>
            {
                writer.WriteStartElement("n0", element, RfcNs);
                foreach (KeyValuePair<string, object> output in outputs)
                {
                    writer.WriteStartElement(output.Key, "");
                    List<string[]> rows = output.Value as List<string[]>;
                    if (rows != null)
                    {
                        foreach (string[] row in rows)
                        {
                            writer.WriteStartElement("item", "");
                            writer.WriteElementString("TASK_GUID", "", row[0]);
                            writer.WriteElementString("STATUS_CURRENT_TEXT", "", row[1]);
                            writer.WriteElementString("VERSION", "", row[2]);
                            writer.WriteEndElement();
                        }
                    }
                    else
                    {
                        writer.WriteString((string)output.Value);
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            });
        }

        private static string Fault(string message)
        {
            return Envelope(writer =>
            {
                writer.WriteStartElement("soap-env", "Fault", SoapNs);
                writer.WriteElementString("faultcode", "", "soap-env:Client");
                writer.WriteElementString("faultstring", "", message);
                writer.WriteEndElement();
            });
        }

        private static string Envelope(Action<XmlWriter> writeBody)
        {
            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("soap-env", "Envelope", SoapNs);
                writer.WriteStartElement("soap-env", "Body", SoapNs);
                writeBody(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        private static void Reply(HttpListenerContext context, int status, string soap)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + soap);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        #endregion
    }
}
