using System;
using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Client channel to the application server: the named service under the base address,
    /// over net.tcp without security, since the contract requires a session.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string address, string service)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress(new Uri(new Uri(address), service)));
            Channel = factory.CreateChannel();
        }

        public T Channel { get; private set; }
    }
}
