// Stand-in for the Kactus application server (not to be had): hosts IKNmPtracWCF over net.tcp so that
// KNmPtrac has a server to talk to. Each session must log in first; every answer comes from the call's own inputs.
using System;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using KNmPtracBD.ServiceReference;

namespace KNmPtracWCF
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KNmPtracWCF : IKNmPtracWCF
    {
        private object[] g_arrLogin;

        public static ServiceHost Iniciar(int pPuerto)
        {
            ServiceHost vHost = new ServiceHost(typeof(KNmPtracWCF));
            vHost.AddServiceEndpoint(typeof(IKNmPtracWCF), new NetTcpBinding(), "net.tcp://localhost:" + pPuerto + "/KNmPtracWCF");
            vHost.Open();
            return vHost;
        }

        public static void Main(string[] args)
        {
            int vPuerto = args.Length > 0 ? int.Parse(args[0]) : 8523;
            Console.WriteLine("KNmPtracWCF escuchando en " + Iniciar(vPuerto).Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        private void VerificarSesion()
        {
            if (g_arrLogin == null)
            {
                throw new FaultException("sesión no iniciada");
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = pDataIN;
            if (string.IsNullOrEmpty(Convert.ToString(pDataIN[0])))
            {
                pStError = "usuario no informado";
                return 1;
            }
            g_arrLogin = pDataIN;
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            VerificarSesion();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            VerificarSesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            VerificarSesion();
            Console.WriteLine("ActualizarSalidas " + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            VerificarSesion();
            pDataOUT = pArrPrograma.Select(p => (object)(pStCodUsua + "/" + pStTipUsua + "/" + p + "?" + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            VerificarSesion();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            VerificarSesion();
            Console.WriteLine("AsignaEmpresa " + string.Join(",", pDataIN));
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            VerificarSesion();
            pDataOUT = pDataIN;
            pStError = "";
            return pDataIN.Length;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            VerificarSesion();
            Console.WriteLine("AS_ApplyUpdates " + ProviderName + " " + ((byte[])Delta).Length + " " + MaxErrors);
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            VerificarSesion();
            RecsOut = Params.Length;
            return Encoding.UTF8.GetBytes(ProviderName + "|" + Count + "|" + Options + "|" + CommandText + "|" + string.Join(",", Params));
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            VerificarSesion();
            return ProviderName + "|" + string.Join(",", Data);
        }

        public object AS_GetProviderNames()
        {
            VerificarSesion();
            return string.Join(",", g_arrLogin);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            VerificarSesion();
            return ProviderName + "|" + OwnerData;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            VerificarSesion();
            OwnerData = ProviderName + "|" + RequestType;
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            VerificarSesion();
            Params = ProviderName + "|" + CommandText + "|" + Params;
        }
    }
}
