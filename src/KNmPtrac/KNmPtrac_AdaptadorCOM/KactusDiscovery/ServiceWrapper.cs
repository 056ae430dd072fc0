/*
 * Creates a WCF channel for contract T over net.tcp with a default NetTcpBinding.
 */
using System.ServiceModel;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string pStServidor, string pStPuerto)
        {
            // Drops the first character of the type name, so IKNmPtracWCF becomes KNmPtracWCF, the
            // path the KNmPtracWCF host listens on.
            string vStServicio = typeof(T).Name.Substring(1);
            EndpointAddress vDireccion = new EndpointAddress("net.tcp://" + pStServidor + ":" + pStPuerto + "/" + vStServicio);

            Channel = new ChannelFactory<T>(new NetTcpBinding(), vDireccion).CreateChannel();
        }
    }
}
