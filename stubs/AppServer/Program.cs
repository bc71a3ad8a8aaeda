// Stand-in for the application server: hosts IKNmAjussWCF over net.tcp so the library's code can run.
using System;
using System.ServiceModel;
using System.Threading;
using KNmAjussBD.ServiceReference;

namespace AppServer
{
    public static class Program
    {
        public static ServiceHost Abrir(string direccion)
        {
            ServiceHost host = new ServiceHost(typeof(Servicio), new Uri(direccion));
            host.AddServiceEndpoint(typeof(IKNmAjussWCF), new NetTcpBinding(SecurityMode.None), "KNmAjussWCF");
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            ServiceHost host = Abrir(args.Length > 0 ? args[0] : "net.tcp://127.0.0.1:8095/");
            Console.WriteLine("Escuchando en " + host.Description.Endpoints[0].Address.Uri);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
