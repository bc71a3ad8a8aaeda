/*
 * Acts as a COM-visible client that forwards each call to a session-based WCF service and turns
 * the results back into COM-friendly values. COM callers pass loosely typed objects, which the
 * class checks or casts to object arrays before calling the channel held in com. Set_Appserver
 * must run first to build that channel, and ProgramLogin should run next, because the saved
 * address, service and login data are what InicializaServer uses to rebuild the channel and log in
 * again after a dropped connection. Only some methods reconnect and retry once; the rest convert
 * every failure into a COMException, often carrying the inactivity notice.
 */
using KNmAjussBD.ServiceReference;
using KactusDiscovery;
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace KNmAjussBD
{
    /// <summary>
    /// COM contract for the custom operations; parameters are typed object so COM variants can pass
    /// through, and the class casts them to object arrays before forwarding.
    /// </summary>
    [Guid("865C93E4-3001-4757-B043-0E06E550096F")]

    [ComVisible(true)]
    public interface IKNmAjuss
    {
        /// <summary>
        /// Must be called before any other member, since it creates the channel that every other
        /// call uses.
        /// </summary>
        void Set_Appserver(string pStDireccion, string pStServicio);
        /// <summary>
        /// p_data_in must hold an object array; it is also kept for automatic logins after a
        /// reconnect.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        /// <summary>
        /// Unlike most members, this one accepts DBNull as pDataIN and sends a one-element array
        /// holding an empty string in its place.
        /// </summary>
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
        int NuevasNovedades(object pDataIn, out object pDataOut, out string pStError);
        int BorrarSimulacion(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);
        int AsignarLotes(object pDataIn, out object pDataOut, out string pStError);
        /// <summary>
        /// FunctionName is forwarded unchanged; the class does not check it against any list.
        /// </summary>
        int ExecRemoteFunction(string FunctionName, object pDataIn, out object pDataOut, out string pStError);

    }

    /// <summary>
    /// Implements both the custom contract and the data provider interface whose AS_ members are
    /// forwarded to the same channel, so both share one session and one reconnect state.
    /// </summary>
    [Guid("D2D37240-3649-4724-9060-814FD9147350")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId("KNmAjussBD.KNmAjuss")]
    public class KNmAjuss : IKNmAjuss, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Declaración de variables.
        /// </summary>

        #region Variables

        private IKNmAjussWCF com;

        //Variables para el reconectar automatico
        private Object g_data_in;
        /// <summary>
        /// Receives the output of the automatic login in InicializaServer; nothing else in the
        /// class reads it.
        /// </summary>
        private Object g_data_out;
        /// <summary>
        /// Receives the error text of the automatic login and becomes the message of the
        /// COMException thrown when that login returns 1.
        /// </summary>
        private String g_Txterror;

        /// <summary>
        /// Together with g_servicio, holds the last Set_Appserver arguments so the channel can be
        /// rebuilt with the same endpoint.
        /// </summary>
        private String g_direccion;
        private String g_servicio;

        #endregion //Variables

        #region Delphi Connection

        /// <summary>
        /// Wraps the data provider's apply-updates call. A null result is sent back as DBNull so
        /// the COM caller gets a null variant. A dropped channel causes one log-in-again and one
        /// retry; a second failure on the retry is not caught here. A timeout only reports the
        /// inactivity notice, since the server may already have applied the delta.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object retorno;
                // OwnerData is passed by reference, so any value the service sends back reaches
                // the COM caller.
                retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (retorno == null)
                    return System.DBNull.Value;
                else
                    return retorno;
            }
            catch (FaultException ex)
            {
                // FaultException derives from CommunicationException, so it must be caught first;
                // if it were not, a server-side fault would trigger a reconnect and a second
                // apply.
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The retry runs outside the try, so a second failure, or the COMException thrown
                // by InicializaServer, reaches the caller without passing through the handlers
                // below.
                InicializaServer();
                object retorno;
                retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (retorno == null)
                    return System.DBNull.Value;
                else
                    return retorno;
            }

            catch (TimeoutException ex)
            {
                // The type name and the notice are joined with no separator, for example
                // "System.TimeoutException" directly followed by the notice text.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // A null command text is sent as an empty string.
            if (CommandText == null)
            {
                CommandText = "";
            }
            // DBNull is swapped for an empty string so the next check wraps it, giving a
            // one-element array with "" as its only item.
            if (Params is DBNull) Params = "";

            object[] _Params;
            // Only a real object array is passed as is; a scalar such as 5 ends up as the
            // one-element array {5}.
            if (Params is object[] && !(Params is DBNull))
            {
                _Params = (object[])Params;
            }
            else
            {
                _Params = new Object[1];
                _Params[0] = Params;
            }

            try
            {
                object retorno;
                retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);

                // The caller's Params is reset to an empty string after the call, so any values
                // the service returned in _Params are not copied back to the caller.
                Params = "";
                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // A dropped channel reconnects, logs in again and repeats the read once with the
                // same prepared arguments.
                InicializaServer();

                object retorno;
                retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);

                Params = "";
                return retorno;
            }

            catch (TimeoutException)
            {
                // Unlike AS_ApplyUpdates, a timeout here also reconnects and retries, since
                // reading records changes nothing on the server.
                InicializaServer();

                object retorno;
                retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _Params, ref OwnerData);

                Params = "";
                return retorno;
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }


        public object AS_DataRequest(string ProviderName, object Data)
        {

            Object[] _Data;
            // This cast runs before the try, so a non-array value other than DBNull throws
            // InvalidCastException without being wrapped by the handlers below.
            if (!(Data is DBNull)) _Data = (Object[])Data;
            else
            {
                _Data = new Object[1];
                // DBNull becomes a one-element array holding an empty string.
                _Data[0] = "";
            }


            try
            {
                return com.AS_DataRequest(ProviderName, _Data);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // One reconnect and one retry; the retry is not guarded, so a second failure
                // propagates as is.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, _Data);
            }


            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }

        }

        public object AS_GetProviderNames()
        {
            try
            {
                // Returns whatever the service sends back, with no null-to-DBNull conversion as in
                // AS_ApplyUpdates.
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Same single reconnect and retry as the other read calls; a failed automatic
                // login throws a COMException with the server's text.
                InicializaServer();
                return com.AS_GetProviderNames();
            }


            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }

        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Reconnects and retries once; OwnerData is passed again with whatever value it
                // held after the failed attempt.
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }

            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        public Object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Reconnects and retries once with the same row and request type.
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }

            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                // Params and OwnerData are passed by reference, so values the service sends back
                // reach the COM caller.
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException e)
            {
                // Unlike the other AS_ methods, a dropped channel is not retried here; only its
                // message is passed on.
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }


            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }


        #endregion


        #region Propiedades

        /// <summary>
        /// Inactivity notice appended to many COMException messages in place of the original
        /// network error text.
        /// </summary>
        private String Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        #endregion  //Propiedades

        #region Constructor

        /// <summary>
        /// Leaves com null; Set_Appserver has to be called before any forwarding method.
        /// </summary>
        public KNmAjuss()
        {
        }

        #endregion //Constructor

        #region funciones Publicas

        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Saved before the call, so even a failed login leaves this input in place for
                // InicializaServer to reuse.
                g_data_in = p_data_in;
                object[] objOut;

                // The cast sits inside the try, so a non-array input ends in the last handler and
                // becomes a COMException with the cast error's message.
                int retorno = com.ProgramLogin((object[])p_data_in, out objOut, out p_txtError);
                p_data_out = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // A network failure during login is reported through the return value and
                // p_txtError instead of an exception. The return value is 1, the value
                // InicializaServer treats as a failed login, and p_data_out is the boxed integer 0
                // rather than an array.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (TimeoutException ex)
            {
                // A timeout is reported the same way as a dropped channel: return 1, boxed 0 as
                // output and the timeout's message.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 1;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            Object[] objIn;
            // DBNull input is replaced by a one-element array with an empty string; any other
            // non-array value fails the cast before the try.
            if (pDataIN is DBNull) { objIn = new Object[] { "" }; }
            else { objIn = (Object[])pDataIN; }
            try
            {
                object[] objOut;
                int retorno = com.Generic(objIn, out objOut);
                pDataOUT = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // No reconnect here; a dropped channel surfaces as the exception type name
                // followed directly by the inactivity notice.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // These messages put two spaces between the exception type name and the text,
                // unlike the AS_ methods, which use none.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] objOut;
                
                // The service fills the output array; the method has no return value, so errors
                // reach the caller only as COMExceptions.
                com.BuscarPathProgramaArreglo((object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out objOut);
                pDataOUT = objOut;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                // Returns the service's integer result unchanged; the input must already be an
                // object array.
                return com.GenerarRMT((object[])pDataIN);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                // The call has no result; success is known only because no exception was thrown.
                com.AsignaEmpresa((object[])pDataIN);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// A dropped channel or a timeout is reported with the inactivity notice. The SQL request
        /// is not sent again, since it may already have run on the server.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] objOut;
                // pStError is filled by the service on a normal return, so callers should check it
                // as well as the return value.
                int retorno = com.EjecutarSQL((object[])pDataIN, out objOut, out pStError);
                pDataOUT = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Network failures come back as return value 0, the error text and pDataOut equal to the
        /// boxed 0, instead of an exception.
        /// </summary>
        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] objOut;
                int retorno = com.Procesar((object[])pDataIn, out objOut, out pStError);
                pDataOut = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Return 0 here is the failure signal, unlike ProgramLogin, which uses 1 for the
                // same case.
                pDataOut = 0;
                pStError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                pDataOut = 0;
                pStError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int NuevasNovedades(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] objOut;
                // No reconnect on network failures; they become COMExceptions carrying the
                // inactivity notice.
                int retorno = com.NuevasNovedades((object[])pDataIn, out objOut, out pStError);
                pDataOut = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int BorrarSimulacion(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] objOut;
                int retorno = com.BorrarSimulacion((object[])pDataIn, out objOut, out pStError);
                pDataOut = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// A progress query can be repeated without harm, so it reconnects and retries once.
        /// </summary>
        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] objOut;
                // The input cast happens inside the try, so a non-array input is reported by the
                // last handler.
                int retorno = com.Progreso((object[])pDataIn, out objOut, out pStError);
                pDataOut = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The retry re-casts the same input; a failure during it is not caught here.
                InicializaServer();

                object[] objOut;
                int retorno = com.Progreso((object[])pDataIn, out objOut, out pStError);
                pDataOut = objOut;
                return retorno;
            }
            catch (TimeoutException)
            {
                // Timeouts get the same single reconnect and retry as dropped channels.
                InicializaServer();

                object[] objOut;
                int retorno = com.Progreso((object[])pDataIn, out objOut, out pStError);
                pDataOut = objOut;
                return retorno;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int AsignarLotes(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] objOut;
                int retorno = com.AsignarLotes((object[])pDataIn, out objOut, out pStError);
                pDataOut = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int ExecRemoteFunction(string FunctionName, object pDataIn, out object pDataOut, out string pStError)
        {

            try
            {
                object[] objOut;
                // The service result, output array and error text are passed back to the caller
                // unchanged.
                int retorno = com.ExecRemoteFunction(FunctionName, (object[])pDataIn, out objOut, out pStError);
                pDataOut = objOut;

                return retorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }


        #endregion //funciones Publicas

        #region funciones Privadas

        /// <summary>
        /// Rebuilds the channel from the last Set_Appserver arguments and logs in again with the
        /// data saved by the last ProgramLogin. It needs both of those calls to have happened
        /// first; before that, g_direccion, g_servicio and g_data_in are still null. A login result of 1
        /// is turned into a COMException that carries the server's error text.
        /// </summary>
        private void InicializaServer()
        {
            // Aborts the current channel and builds a new one with the saved endpoint, which
            // starts a new session.
            this.Set_Appserver(g_direccion, g_servicio);
            // ProgramLogin catches CommunicationException and TimeoutException itself and returns
            // 1, so a second network failure here is thrown with the network error's text.
            if (this.ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                // A failed automatic login stops the retry; the caller sees the server's text, or
                // the network error text if that login also lost the channel.
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        #endregion //funciones Privadas

        #region Function Connection
        /// <summary>
        /// This must be called before any other member, because com stays null until then. The
        /// arguments are kept so InicializaServer can build the channel again. Each call aborts
        /// the channel com held before and replaces it.
        /// </summary>
        public void Set_Appserver(string pStDireccion, string pStServicio)
        {
                g_direccion = pStDireccion;
                g_servicio = pStServicio;
                // The old channel is aborted rather than closed, so a faulted channel does not
                // throw here and any pending work on it is dropped.
                if (com != null) ((IClientChannel)com).Abort();
                // The wrapper's Channel becomes the single channel every forwarding method and
                // Dispose use.
                this.com = new ServiceWrapper<IKNmAjussWCF>(pStDireccion, pStServicio).Channel;
        }

        void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        public void Dispose()
        {
            if (com != null)
            {
                IClientChannel channel = (IClientChannel)com;
                // A faulted channel cannot be closed gracefully, so it is aborted instead.
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    // Otherwise the session is closed normally; com is not cleared afterwards, so
                    // later calls still use the closed channel.
                    channel.Close();
                }
            }
        }
        #endregion //Function Connection
    }
}
