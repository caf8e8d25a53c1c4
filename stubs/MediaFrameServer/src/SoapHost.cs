// Stand-in for the web servers of the MediaFrame Web API, the licence manager and the settings
// manager: answers their SOAP 1.1 document/literal calls on loopback. The wire format is taken
// from the project's own client classes (web API, licence and settings proxies) by reflection, so requests
// and answers are exactly what those clients write and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Minerex.MediaFrame.WebApi.Proxy;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.NewsBrowse.SettingsManager.Proxy;

namespace MediaFrameServer
{
    /// <summary>
    /// Usage: MediaFrameServer.exe [port [dataDir]]; port 80 and the data folder beside the
    /// program by default.
    /// </summary>
    public static class SoapHost
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        class Operation
        {
            public MethodInfo Client, Impl;
            public XmlSerializer[] Serializers;
        }

        static readonly Dictionary<string, Dictionary<string, Operation>> routes =
            new Dictionary<string, Dictionary<string, Operation>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<Type, object> impls = new Dictionary<Type, object>();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 80;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            Store store = new Store(Path.GetFullPath(data));
            Route("/MediaFrameWebApi/", typeof(AskWebInterface), new AskService(store));
            Route("/MediaFrameWebApi/", typeof(AssetWebInterface), new AssetService(store));
            Route("/MediaFrameWebApi/", typeof(MetadataWebInterface), new MetadataService(store));
            Route("/MediaFrameWebApi/", typeof(ProxyWebInterface), new ProxyService(store));
            Route("/MediaFrameWebApi/", typeof(ResolverWebInterface), new ResolverService(store));
            Route("/MediaFrameWebApi/", typeof(TransferWebInterface), new TransferService());
            Route("/LicenseManager/", typeof(LicenseManagerWebInterface), new LicenseService());
            Route("/SettingsManager/", typeof(SettingsManagerWebInterface), new SettingsService());

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("MediaFrame stand-in server listening on http://localhost:" + port + "/ (domain " + store.Domain + ", data " + store.DataDir + ")");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(delegate { Answer(context, store); });
            }
        }

        /// <summary>
        /// Serves at prefix + client class name + ".asmx" every method of the client class that the
        /// implementation has by name; the client's other methods get a SOAP fault.
        /// </summary>
        static void Route(string prefix, Type client, object impl)
        {
            Dictionary<string, Operation> ops = new Dictionary<string, Operation>();
            foreach (MethodInfo m in client.GetMethods())
            {
                SoapDocumentMethodAttribute a = (SoapDocumentMethodAttribute)Attribute.GetCustomAttribute(m, typeof(SoapDocumentMethodAttribute));
                if (a != null && !ops.ContainsKey(a.Action))
                {
                    MethodInfo served = impl.GetType().GetMethod(m.Name);
                    ops[a.Action] = new Operation { Client = m, Impl = served != null && served.GetParameters().Length == m.GetParameters().Length ? served : null };
                }
            }
            routes[prefix + client.Name + ".asmx"] = ops;
            impls[client] = impl;
        }

        /// <summary>
        /// Builds the request and response serializers the way the client builds them: wrapper
        /// elements named after the method, one member per parameter (ref/out parameters and the
        /// "Result" member in the response), the parameters' XML attributes, the client class's
        /// XmlInclude types and its binding namespace as the default namespace.
        /// </summary>
        static XmlSerializer[] Serializers(MethodInfo m)
        {
            SoapDocumentMethodAttribute a = (SoapDocumentMethodAttribute)Attribute.GetCustomAttribute(m, typeof(SoapDocumentMethodAttribute));
            WebServiceBindingAttribute b = (WebServiceBindingAttribute)Attribute.GetCustomAttribute(m.DeclaringType, typeof(WebServiceBindingAttribute));
            XmlReflectionImporter importer = new XmlReflectionImporter(b.Namespace);
            importer.IncludeTypes(m.DeclaringType);
            List<XmlReflectionMember> inputs = new List<XmlReflectionMember>(), outputs = new List<XmlReflectionMember>();
            if (m.ReturnType != typeof(void))
            {
                outputs.Add(Member(m.Name + "Result", m.ReturnType, m.ReturnTypeCustomAttributes));
            }
            foreach (ParameterInfo p in m.GetParameters())
            {
                Type t = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                if (!p.IsOut)
                {
                    inputs.Add(Member(p.Name, t, p));
                }
                if (p.ParameterType.IsByRef)
                {
                    outputs.Add(Member(p.Name, t, p));
                }
            }
            string request = string.IsNullOrEmpty(a.RequestElementName) ? m.Name : a.RequestElementName;
            string response = string.IsNullOrEmpty(a.ResponseElementName) ? m.Name + "Response" : a.ResponseElementName;
            return XmlSerializer.FromMappings(new XmlMapping[] {
                importer.ImportMembersMapping(request, a.RequestNamespace, inputs.ToArray(), true),
                importer.ImportMembersMapping(response, a.ResponseNamespace, outputs.ToArray(), true) });
        }

        static XmlReflectionMember Member(string name, Type type, ICustomAttributeProvider attributes)
        {
            return new XmlReflectionMember { MemberName = name, MemberType = type, XmlAttributes = new XmlAttributes(attributes) };
        }

        static void Answer(HttpListenerContext context, Store store)
        {
            string body;
            int status = 200;
            try
            {
                body = Call(context.Request, store);
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                status = 500;
                body = Envelope(w =>
                {
                    w.WriteStartElement("soap", "Fault", SoapNs);
                    w.WriteElementString("faultcode", e is SoapException ? "soap:Client" : "soap:Server");
                    w.WriteElementString("faultstring", e.Message);
                    w.WriteElementString("detail", "");
                    w.WriteEndElement();
                });
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Answer not sent: " + e.Message);
            }
        }

        static string Call(HttpListenerRequest request, Store store)
        {
            Dictionary<string, Operation> ops;
            Operation op;
            string action = (request.Headers["SOAPAction"] ?? "").Trim('"');
            if (!routes.TryGetValue(request.Url.AbsolutePath, out ops))
            {
                throw new SoapException("No service at " + request.Url.AbsolutePath, SoapException.ClientFaultCode);
            }
            if (!ops.TryGetValue(action, out op) || op.Impl == null)
            {
                throw new SoapException("The stand-in server does not serve " + action + " at " + request.Url.AbsolutePath, SoapException.ClientFaultCode);
            }
            lock (op)
            {
                op.Serializers = op.Serializers ?? Serializers(op.Client);
            }
            object[] input;
            using (XmlReader reader = XmlReader.Create(request.InputStream, new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                reader.ReadToFollowing("Body", SoapNs);
                reader.ReadStartElement("Body", SoapNs);
                input = (object[])op.Serializers[0].Deserialize(reader);
            }
            ParameterInfo[] ps = op.Client.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0, j = 0; i < ps.Length; i++)
            {
                args[i] = ps[i].IsOut ? null : input[j++];
            }
            object result;
            lock (store)
            {
                result = op.Impl.Invoke(impls[op.Client.DeclaringType], args);
            }
            List<object> output = new List<object>();
            if (op.Client.ReturnType != typeof(void))
            {
                output.Add(result);
            }
            for (int i = 0; i < ps.Length; i++)
            {
                if (ps[i].ParameterType.IsByRef)
                {
                    output.Add(args[i]);
                }
            }
            Console.WriteLine(action);
            return Envelope(w => op.Serializers[1].Serialize(w, output.ToArray()));
        }

        static string Envelope(Action<XmlWriter> writeBody)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("soap", "Envelope", SoapNs);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                w.WriteStartElement("soap", "Body", SoapNs);
                writeBody(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return sb.ToString();
        }
    }
}
