/*
 * Builds named-pipe addresses from host, server, database and the entry assembly's name, so one
 * app instance can host a WCF endpoint and another can find it and send it a string.
 * CreateNetServiceHost listens on the base address plus the fixed relative endpoint name, and
 * SendNetPipeMessage connects to that same full URI. Both sides must therefore pass matching
 * server, database and host values.
 */
using System;
using System.ServiceModel;

namespace SYTAREX.Services
{
    public static class InterProcess
    {
        public static string NetPipeBase(string server, string database, string host = "localhost")
        {
            // Lowercasing all three parts makes "MyServer" and "myserver" give the same address.
            host = host.ToLower();
            server = server.ToLower();
            database = database.ToLower();            
            server = server.Replace("eskw.", "escdb.");
            // With a debugger attached, database "sales" becomes "sales.debug", so debugged
            // instances use a separate pipe.
            if (System.Diagnostics.Debugger.IsAttached)
                database = string.Format("{0}.debug", database);
            return string.Format("net.pipe://{0}/{1}/{2}/{3}", host, server, database,
                                 System.Reflection.Assembly.GetEntryAssembly().GetName().Name);
        }

        public static string NetPipeAddress()
        {
            return "PipeInspectionBankMessage";
        }            

        public static string NetPipeUri(string server, string database, string host = "localhost")
        {
            return string.Format("{0}/{1}", NetPipeBase(server, database,host), NetPipeAddress());
        }

        public static ServiceHost CreateNetServiceHost(string server, string database, Type serviceType, string host = "localhost")
        {
            string address = NetPipeBase(server, database, host);
            var serviceHost = new ServiceHost(serviceType, new Uri(address));
            // The relative endpoint name is resolved against the base address, giving the same URI
            // that NetPipeUri builds.
            serviceHost.AddServiceEndpoint(typeof(INetPipeMessage), new NetNamedPipeBinding(), NetPipeAddress());
            return serviceHost;
        }

        public static bool NetPipeExists(string server, string database, string host = "localhost")
        {
            // This returns true only if a listener accepted the "test" message.
            return SendNetPipeMessage("test",server, database, host);
        }
      
        public static bool SendNetPipeMessage(string query, string server, string database, string host = "localhost")
        {            
            ChannelFactory<INetPipeMessage> service = null;
            try
            {
                string Uri = NetPipeUri(server, database, host);
                service = new ChannelFactory<INetPipeMessage>(new NetNamedPipeBinding(), new EndpointAddress(Uri));
                INetPipeMessage proxy = service.CreateChannel();
                proxy.SendMessage(query);                
                service.Close();
            }
            catch
            {
                if (service != null)
                    service.Abort();
                // Any failure, whether there is no listener, the URI is malformed or the call
                // throws, becomes false instead of an exception.
                return false;
            }
            return true;
        }
    }
}
