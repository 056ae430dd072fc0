/*
 * xUnit tests that start an in-process KNmPtracWCF host on a free loopback port, point a KNmPtrac
 * at it, and check what its calls return, print or throw. xUnit builds a fresh instance per test,
 * so each test gets its own host and client, and Dispose aborts the host. Reiniciar replaces the
 * host on the same port, and the new host has no record of any earlier login. That lets tests
 * check how KNmPtrac behaves when the server restarts.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using Xunit;
using Servidor = KNmPtracWCF.KNmPtracWCF;

namespace KNmPtracBD.Tests
{
    public class KNmPtracTests : IDisposable
    {
        private readonly int g_puerto;
        private ServiceHost g_host;
        private readonly KNmPtrac g_servidor = new KNmPtrac();
        /// <summary>
        /// Shared out targets for Login and several tests; later asserts read whatever the last
        /// call left here.
        /// </summary>
        private object g_datos;
        private string g_error;

        public KNmPtracTests()
        {
            // Binding port 0 makes the OS pick a free port. The listener is stopped at once so
            // that ServiceHost can bind that port.
            TcpListener vLibre = new TcpListener(IPAddress.Loopback, 0);
            vLibre.Start();
            g_puerto = ((IPEndPoint)vLibre.LocalEndpoint).Port;
            vLibre.Stop();
            g_host = Servidor.Iniciar(g_puerto);
            g_servidor.Set_Appserver("localhost", g_puerto.ToString());
        }

        public void Dispose()
        {
            g_host.Abort();
        }

        private int Login(string pStUsuario)
        {
            // The host echoes pDataIN, so after a successful login g_datos holds { user, "clave"
            // }.
            return g_servidor.ProgramLogin(new object[] { pStUsuario, "clave" }, out g_datos, out g_error);
        }

        private void Reiniciar()
        {
            // The new host keeps the port, but its per-session login state starts empty.
            g_host.Abort();
            g_host = Servidor.Iniciar(g_puerto);
        }

        /// <summary>
        /// The host runs in this process, so its Console.WriteLine output lands in the capture. The
        /// finally block restores Console.Out even when the action throws.
        /// </summary>
        private string Consola(Action pAccion)
        {
            StringWriter vSalida = new StringWriter();
            TextWriter vAnterior = Console.Out;
            Console.SetOut(vSalida);
            try { pAccion(); } finally { Console.SetOut(vAnterior); }
            return vSalida.ToString();
        }

        [Fact]
        public void ProgramLogin_DevuelveCodigoDatosYTexto()
        {
            Assert.Equal(0, Login("ana"));
            Assert.Equal(new object[] { "ana", "clave" }, (object[])g_datos);
            Assert.Equal(1, Login(""));
            Assert.Equal("usuario no informado", g_error);

            // With no server, the test expects code 0, g_datos equal to 0, and the failure
            // reported only as text in g_error.
            g_host.Abort();
            Assert.Equal(0, Login("ana"));
            Assert.Equal(0, g_datos);
            Assert.False(string.IsNullOrEmpty(g_error));
        }

        [Fact]
        public void Generic_EnviaArregloODBNull()
        {
            Login("ana");
            object vSalida;
            Assert.Equal(2, g_servidor.Generic(new object[] { "a", 7 }, out vSalida));
            Assert.Equal(new object[] { "a", 7 }, (object[])vSalida);
            // The host returns pDataIN.Length and echoes the array, so 1 and { "" } mean DBNull
            // reaches the server as a one-element array holding an empty string.
            Assert.Equal(1, g_servidor.Generic(DBNull.Value, out vSalida));
            Assert.Equal(new object[] { "" }, (object[])vSalida);
        }

        [Fact]
        public void Metodos_RespondenDelServidor()
        {
            Login("ana");
            // Client and host share a clock, so a one-minute window either side is enough.
            Assert.InRange(g_servidor.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            object vRutas;
            // The host builds user/type/program?params for each entry, here "ana/A/NmPtrac?p=1".
            g_servidor.BuscarPathProgramaArreglo(new object[] { "NmPtrac" }, "p=1", "A", "ana", out vRutas);
            Assert.Equal(new object[] { "ana/A/NmPtrac?p=1" }, (object[])vRutas);

            Assert.Equal(3, g_servidor.GenerarRMT(new object[] { "a", "b", "c" }));
            // The host's EjecutarSQL returns the input length: one statement gives 1.
            Assert.Equal(1, g_servidor.EjecutarSQL(new object[] { "select 1" }, out g_datos, out g_error));
            Assert.Equal(new object[] { "select 1" }, (object[])g_datos);

            string vConsola = Consola(() =>
            {
                g_servidor.ActualizarSalidas("NM01");
                g_servidor.AsignaEmpresa(new object[] { "E1", "2" });
            });
            Assert.Contains("ActualizarSalidas NM01", vConsola);
            Assert.Contains("AsignaEmpresa E1,2", vConsola);
        }

        [Fact]
        public void Midas_LecturasEscriturasYPeticiones()
        {
            Login("ana");
            object vOwner = "o";
            object vParams = DBNull.Value;
            int vCantidad;
            // The host joins the stored login array, so this shows exactly what Login sent.
            Assert.Equal("ana,clave", g_servidor.AS_GetProviderNames());
            Assert.Equal("dsp|o", g_servidor.AS_GetParams("dsp", ref vOwner));

            // A DBNull Params and a null CommandText yield "dsp|-1|0||". That shows both arrive
            // empty: Params as an empty array and the text as an empty string.
            byte[] vPaquete = (byte[])g_servidor.AS_GetRecords("dsp", -1, out vCantidad, 0, null, ref vParams, ref vOwner);
            Assert.Equal("dsp|-1|0||", Encoding.UTF8.GetString(vPaquete));
            vParams = "p";
            vPaquete = (byte[])g_servidor.AS_GetRecords("dsp", -1, out vCantidad, 0, "sql", ref vParams, ref vOwner);
            Assert.Equal("dsp|-1|0|sql|p", Encoding.UTF8.GetString(vPaquete));
            Assert.Equal(1, vCantidad);
            // After the call the test expects Params back as "", not the { "p" } the host
            // received.
            Assert.Equal("", vParams);

            // The host returns null, and the test expects KNmPtrac to hand back DBNull.Value. The
            // printed line shows a Delta of 3 bytes and MaxErrors 0.
            string vConsola = Consola(() =>
                Assert.Equal(DBNull.Value, g_servidor.AS_ApplyUpdates("dsp", new byte[] { 1, 2, 3 }, 0, out vCantidad, ref vOwner)));
            Assert.Equal(0, vCantidad);
            Assert.Contains("AS_ApplyUpdates dsp 3 0", vConsola);

            // An empty joined list in "dsp|" shows that DBNull Data reaches the host as an empty
            // array.
            Assert.Equal("dsp|", g_servidor.AS_DataRequest("dsp", DBNull.Value));
            Assert.Equal(new byte[] { 9 }, g_servidor.AS_RowRequest("dsp", new byte[] { 9 }, 2, ref vOwner));
            // The host's AS_RowRequest overwrites OwnerData with provider and request type.
            Assert.Equal("dsp|2", vOwner);
            vParams = "x";
            g_servidor.AS_Execute("dsp", "cmd", ref vParams, ref vOwner);
            Assert.Equal("dsp|cmd|x", vParams);
        }

        [Fact]
        public void SinLogin_FallaDelServidorEsCOMException()
        {
            // Without a login the host throws FaultException("sesión no iniciada"). The test
            // expects it to surface as a COMException carrying that text.
            COMException vError = Assert.Throws<COMException>(() => g_servidor.GenerarRMT(new object[] { "a" }));
            Assert.Contains("sesión no iniciada", vError.Message);
        }

        [Fact]
        public void TrasReiniciarServidor_ReconectaYReintenta()
        {
            Login("ana");
            Reiniciar();
            // The restarted host has no login, so this succeeds only if KNmPtrac logs in again and
            // retries the call.
            Assert.Equal(1, g_servidor.EjecutarSQL(new object[] { "select 1" }, out g_datos, out g_error));
            Assert.Equal(new object[] { "select 1" }, (object[])g_datos);

            Reiniciar();
            int vErrores;
            object vOwner = "o";
            Assert.Equal(DBNull.Value, g_servidor.AS_ApplyUpdates("dsp", new byte[] { 1 }, 0, out vErrores, ref vOwner));
        }

        [Fact]
        public void TrasReiniciarServidor_LoginRechazadoEsCOMException()
        {
            Login("");
            Reiniciar();
            // The rejected empty login is replayed after the restart, and its error text becomes
            // the COMException message.
            COMException vError = Assert.Throws<COMException>(() => g_servidor.EjecutarSQL(new object[] { "select 1" }, out g_datos, out g_error));
            Assert.Equal("usuario no informado", vError.Message);
        }

        [Fact]
        public void Dispose_CierraOAbortaElCanal()
        {
            Login("ana");
            g_servidor.Dispose();
            // After Dispose, calls are expected to fail as COMException until Set_Appserver is
            // called again.
            Assert.Throws<COMException>(() => g_servidor.GenerarRMT(new object[] { "a" }));

            g_servidor.Set_Appserver("localhost", g_puerto.ToString());
            Login("ana");
            // With the host gone mid-session, the next call is also expected to throw
            // COMException, and Dispose must still succeed afterwards.
            g_host.Abort();
            Assert.Throws<COMException>(() => g_servidor.GenerarRMT(new object[] { "a" }));
            g_servidor.Dispose();
        }
    }
}
