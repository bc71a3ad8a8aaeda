// Stand-in for the application server's service: one instance per session, a login that keeps the
// user, and plain answers computed from each call's input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using KNmAjussBD.ServiceReference;

namespace AppServer
{
    // Mono sends a FaultException's own text to the client only with IncludeExceptionDetailInFaults.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class Servicio : IKNmAjussWCF
    {
        // Provider data, one store for all sessions.
        private static readonly Dictionary<string, object> datos = new Dictionary<string, object>();

        private string usuario;

        private static string Texto(object valor)
        {
            if (valor is byte[]) return "byte[" + ((byte[])valor).Length + "]";
            if (valor is object[]) return "{" + string.Join(", ", ((object[])valor).Select(Texto)) + "}";
            return Convert.ToString(valor);
        }

        private void Llamada(string operacion, params object[] valores)
        {
            Console.WriteLine(operacion + " " + string.Join(" ", valores.Select(Texto)));
            if (usuario == null)
                throw new FaultException(operacion + ": no hay un ingreso válido en esta sesión");
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Console.WriteLine("ProgramLogin " + Texto(pDataIN));
            string user = pDataIN != null && pDataIN.Length > 0 ? Convert.ToString(pDataIN[0]) : "";
            string clave = pDataIN != null && pDataIN.Length > 1 ? Convert.ToString(pDataIN[1]) : "";
            if (user == "" || clave == "")
            {
                pDataOUT = new object[0];
                pStError = "Usuario o clave no válidos";
                return 1;
            }
            usuario = user;
            pDataOUT = new object[] { user };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Llamada("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            lock (datos) datos[ProviderName] = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Llamada("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            object dato;
            lock (datos) datos.TryGetValue(ProviderName, out dato);
            RecsOut = dato == null ? 0 : 1;
            return dato;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Llamada("AS_DataRequest", ProviderName, Data);
            return string.Join(",", Data);
        }

        public object AS_GetProviderNames()
        {
            Llamada("AS_GetProviderNames");
            lock (datos) return string.Join(",", datos.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Llamada("AS_GetParams", ProviderName, OwnerData);
            return OwnerData;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Llamada("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Llamada("AS_Execute", ProviderName, CommandText, Params, OwnerData);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Llamada("Generic", (object)pDataIN);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Llamada("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Llamada("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Llamada("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma;
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Llamada("GenerarRMT", (object)pDataIN);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Llamada("AsignaEmpresa", (object)pDataIN);
        }

        private int Eco(string operacion, object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Llamada(operacion, (object)pDataIn);
            pDataOut = pDataIn;
            pStError = "";
            return 0;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            return Eco("EjecutarSQL", pDataIN, out pDataOUT, out pStError);
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Eco("Procesar", pDataIn, out pDataOut, out pStError);
        }

        public int NuevasNovedades(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Eco("NuevasNovedades", pDataIn, out pDataOut, out pStError);
        }

        public int BorrarSimulacion(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Eco("BorrarSimulacion", pDataIn, out pDataOut, out pStError);
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Eco("Progreso", pDataIn, out pDataOut, out pStError);
        }

        public int AsignarLotes(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Eco("AsignarLotes", pDataIn, out pDataOut, out pStError);
        }

        public int ExecRemoteFunction(string FunctionName, object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            Llamada("ExecRemoteFunction", FunctionName, pDataIn);
            pDataOut = new object[] { FunctionName }.Concat(pDataIn).ToArray();
            pStError = "";
            return 0;
        }
    }
}
