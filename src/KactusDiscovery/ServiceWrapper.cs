using System;
using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Client channel to the application server: the service valueB under the base address valueA,
    /// over net.tcp without security, since the contract requires a session.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string valueA, string valueB)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress(new Uri(new Uri(valueA), valueB)));
            Channel = factory.CreateChannel();
        }

        public T Channel { get; private set; }
    }
}
