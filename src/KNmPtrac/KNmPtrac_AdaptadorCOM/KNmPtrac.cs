/*
 * Exposes a WCF service to COM clients: each public call casts or wraps its COM variant arguments
 * into the object arrays the IKNmPtracWCF channel expects, forwards them, and turns WCF failures
 * into COMException. Set_Appserver must run first to build the channel, and ProgramLogin records
 * its login input; together these saved values let InicializaServer rebuild the channel and log in
 * again. Some methods call InicializaServer and retry once after a CommunicationException or
 * TimeoutException, while others only report the inactivity Message. Dispose closes the channel,
 * or aborts it when it has faulted.
 */
using System;
using System.ServiceModel;
using KactusDiscovery;
using System.Runtime.InteropServices;
using KNmPtracBD.ServiceReference;
using Midas;

namespace KNmPtracBD
{
    /// <summary>
    /// AutoDual publishes every public member, including the IAppServer methods, on a class
    /// interface for both late- and early-bound COM callers; the ProgId is the name COM clients use
    /// to create the object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("A03EE83D-EAFB-4ABC-ADFB-040543B969C3")]
    [ComVisible(true)]
    [ProgId("KNmPtracBD.KNmPtrac")]

    public class KNmPtrac : IKNmPtrac, IAppServer, IDisposable
    {
        /// <summary>
        /// Proxy channel created by Set_Appserver and replaced on every re-login; it stays null
        /// until Set_Appserver runs, which is why Dispose checks for null.
        /// </summary>
        private IKNmPtracWCF com;
        
        /// <summary>
        /// Text asking the user to log in again after inactivity; it is appended to the exception
        /// type name when a call fails by timeout or lost connection and is not retried.
        /// </summary>
        private String Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        #region CopiaTimeOut

        /// <summary>
        /// Login input and server endpoint remembered from ProgramLogin and Set_Appserver so
        /// InicializaServer can replay both; g_data_out and g_Txterror only receive the outputs of
        /// the replayed login.
        /// </summary>
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;
        private string g_StServidor;
        private string g_StPuerto;

        #endregion
        
        #region Appserver

        /// <summary>
        /// Passes the update request through unchanged; ErrorCount and OwnerData come back from the
        /// service through the channel's out and ref parameters, and both connection and timeout
        /// failures get one re-login and retry.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object obj;

            try
            {
                obj = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                // A null reply is returned as DBNull.Value, which COM interop hands to the caller
                // as a Null variant rather than an empty one.
                if ((obj == null))
                    return System.DBNull.Value;
                else
                    return obj;
            }
            catch (FaultException e)
            {
                // This catch must come before the CommunicationException one, since FaultException
                // derives from it; a fault raised by the service passes its own message to the COM
                // caller.
                throw new System.Runtime.InteropServices.COMException(e.Message);
                
            }
            catch (CommunicationException e)
            {
                // Rebuilds the channel and logs in again with the saved input, then retries once;
                // the retry sits outside the try, so a second failure leaves the method as the raw
                // .NET exception rather than a COMException.
                InicializaServer();

                obj = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                if ((obj == null))
                    return System.DBNull.Value;
                else
                    return obj;
            }
            catch (TimeoutException e)
            {

                InicializaServer();

                // Unlike most other methods here, a timeout also triggers the re-login and single
                // retry.
                obj = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

                if ((obj == null))
                    return System.DBNull.Value;
                else
                    return obj;
            }
            catch (Exception e)
            {
                // Any other error is reported with its full type name prefixed directly to its
                // message, with no separator.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Normalizes COM inputs before the call: a null CommandText becomes an empty string and
        /// Params is always sent as an object array; the service's reply is returned as is.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if ((CommandText == null)) { CommandText = ""; }
            // DBNull Params becomes an empty string so that the wrapping below sends a one-element
            // array holding "" rather than one holding DBNull.
            if ((Params is System.DBNull)) { Params = ""; }
            object[] wParams;

            // An object array passes through unchanged and any other value is wrapped, so DBNull
            // ends up as {""} and a boxed 5 as {5}; a typed array such as int[] is not object[]
            // and is wrapped as a single element.
            if ((Params is object[] && !(Params is System.DBNull)))
            {
                wParams = (object[])Params;
            }
            else
            {
                wParams = new object[] { Params };
            }

            object vResultado;
            try
            {
                vResultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref wParams, ref OwnerData);
                // The parameters the service returns in wParams are not copied back; after a
                // successful call the caller's Params reads as an empty string.
                Params = "";
                return vResultado;
                
            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                InicializaServer();
                // Reconnects and retries once, as in AS_ApplyUpdates, resending the same wParams
                // built above.
                vResultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref wParams, ref OwnerData);
                Params = "";
                return vResultado;
            }
            catch (TimeoutException e)
            {
                InicializaServer();
                vResultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref wParams, ref OwnerData);
                Params = "";
                return vResultado;
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Sends a data request; DBNull is replaced by a one-element array and any other value must
        /// already be an object array.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] wParams;

            if ((Data is System.DBNull))
            {
                wParams = new object[] { "" };
            }
            else
            {
                // This cast runs before the try, so a non-array argument escapes as
                // InvalidCastException instead of a COMException.
                wParams = (object[])Data;
            }

            try
            {
                return com.AS_DataRequest(ProviderName, wParams);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                // Only a lost connection is retried here after re-login; a timeout goes straight
                // back to the caller.
                return com.AS_DataRequest(ProviderName, wParams);
            }
            catch (System.TimeoutException e)
            {
                // Timeouts are reported as the exception type name followed by the inactivity
                // Message rather than the original exception text.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);

            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Returns the service's provider names; failure handling matches AS_DataRequest, with one
        /// re-login and retry on a connection failure and none on timeout.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);

            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// OwnerData is passed by ref straight to the channel, so whatever the service returns
        /// replaces the caller's value; error handling follows AS_GetProviderNames.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);

            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Row and RequestType go to the service untouched; the retry rule is the same as in
        /// AS_GetParams.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message); 
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);

            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Executes a command on a provider without any reconnect: every failure, including a lost
        /// connection, becomes a COMException.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // No re-login here, so a connection failure reports the WCF message directly.
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);

            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Logs in through the service and returns its status code; connection and timeout failures
        /// don't throw but come back as return value 0, p_data_out set to 0 and the error text in
        /// p_txtError.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Saved before the cast and the call so InicializaServer can replay this login
                // later, even if this attempt fails.
                g_data_in = p_data_in;

                object[] Parametros = (object[])p_data_in;
                object[] vResultado;

                int vValorRetorno = com.ProgramLogin(Parametros, out vResultado, out p_txtError);

                p_data_out = vResultado;

                return vValorRetorno;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {

                // InicializaServer only throws on a return of 1, so a connection failure while
                // logging in again does not stop it, and the caller's retry then runs on the new
                // channel.
                p_data_out = 0;
                p_txtError = e.Message;

                return 0;
            }
            catch (System.TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;

                return 0;
            }
            catch (System.Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
        }

        /// <summary>
        /// Runs the service's generic operation; DBNull input becomes {""} as in AS_DataRequest,
        /// the cast runs outside the try, and no failure is retried.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] Parametros;

            if ((pDataIN is System.DBNull))
            {
                Parametros = new object[] { "" };
            }
            else
            {
                Parametros = (object[])pDataIN;
            }

            try
            {

                object[] vResultado;

                int vValorRetorno = com.Generic(Parametros, out vResultado);

                pDataOUT = vResultado;

                return vValorRetorno;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // A connection failure is reported with the inactivity Message instead of
                // reconnecting.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);

            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);

            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Fetches the server's date and time with no retry; connection and timeout failures join
        /// the type name and the inactivity Message with two spaces.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }        
        }

        /// <summary>
        /// Passes the program code to the service; nothing is returned and no failure is retried.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                 com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }        
        }

        /// <summary>
        /// Casts the program array inside the try, so a wrong argument type surfaces as a
        /// COMException naming InvalidCastException; the service's result array comes back through
        /// pDataOUT.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] parArrPrograma = (object[])pArrPrograma;
                object[] vResultado;

                com.BuscarPathProgramaArreglo(parArrPrograma, pStParams, pStTipUsua, pStCodUsua, out vResultado);

                pDataOUT = vResultado;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }        
        }

        /// <summary>
        /// Casts the input to an object array and returns the service's integer result; there is no
        /// reconnect on failure.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] parIN = (object[])pDataIN;

                return com.GenerarRMT(parIN);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }        
        }

        /// <summary>
        /// Follows the same pattern as GenerarRMT but returns no value.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] parIN = (object[])pDataIN;
                com.AsignaEmpresa(parIN);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (System.TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }        
            
        }

        /// <summary>
        /// Runs the service's SQL operation, sending the array in and getting the result array and
        /// error text out; both connection and timeout failures trigger one re-login and retry.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] DatosIN;
            object[] DatosOUT;
            int resultado;

            try
            {
                DatosIN = (object[])pDataIN;
                resultado = com.EjecutarSQL(DatosIN, out DatosOUT, out pStError);
                pDataOUT = DatosOUT;
                return resultado;

            }
            catch (FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (CommunicationException e)
            {
                // DatosIN is not definitely assigned inside the catch, so the input is cast again
                // before the retry; the retried call sits outside the try, so a second failure is
                // not wrapped.
                InicializaServer();

                DatosIN = (object[])pDataIN;
                resultado = com.EjecutarSQL(DatosIN, out DatosOUT, out pStError);
                pDataOUT = DatosOUT;
                return resultado;
            }
            catch (TimeoutException e)
            {
                InicializaServer();

                DatosIN = (object[])pDataIN;
                resultado = com.EjecutarSQL(DatosIN, out DatosOUT, out pStError);
                pDataOUT = DatosOUT;
                return resultado;
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }

        #endregion

        #region Constructores y Destructores


        /// <summary>
        /// COM creation through the ProgId needs a public parameterless constructor; the channel is
        /// built later by Set_Appserver.
        /// </summary>
        public KNmPtrac()
        {

        }

        /// <summary>
        /// Rebuilds the channel from the saved server and port, then replays the saved login; it
        /// relies on Set_Appserver and ProgramLogin having run earlier on this object.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_StServidor, g_StPuerto);

            // A login status of 1 is treated as failure and raised with the service's error text;
            // this ProgramLogin call can itself throw a COMException on a service fault.
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
             
        }

        /// <summary>
        /// Records the endpoint for later reconnection and creates a new channel to it; it must be
        /// called before any service method.
        /// </summary>
        public void Set_Appserver(string pStServidor, string pStPuerto)
        {
            g_StServidor = pStServidor;
            g_StPuerto = pStPuerto;
            // Only the Channel is kept; the wrapper object itself is not stored.
            com = new ServiceWrapper<IKNmPtracWCF>(pStServidor, pStPuerto).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Releases the channel, if one exists, by casting it to the WCF communication interfaces.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                // In WCF, Close on a faulted channel throws, so a faulted channel is aborted
                // instead.
                if (((IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted)
                {
                    ((IClientChannel)com).Abort();
                }
                else
                {
                    ((ICommunicationObject)com).Close();
                }
            }
        }
        #endregion
    }
}
