// Ejemplo: la parte del cliente de escritorio, que crea KNmAjuss como lo haría CreateObject.
// Uso: mono Cliente.exe <servidor> <servicio> <usuario> <clave> <código de programa> <sql>
using System;
using System.Text;
using KNmAjussBD;

namespace Cliente
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            KNmAjuss kn = new KNmAjuss();
            // args[0] and args[1] name the server address and the service; every later call goes
            // through the connection set here.
            kn.Set_Appserver(args[0], args[1]);

            object salida;
            string error;
            // The login has to come before any other call; a result of 1 means it failed, with the
            // reason left in error.
            if (kn.ProgramLogin(new object[] { args[2], args[3] }, out salida, out error) == 1)
            {
                Console.WriteLine(error);
                return 1;
            }
            Console.WriteLine("Fecha del servidor: " + kn.BuscarFechaServidor());

            int errores, registros;
            object owner = "", parametros = DBNull.Value;
            // The SQL text goes up as UTF-8 bytes stored under provider "SQL", and AS_GetRecords
            // then reads that same provider back as a byte array.
            kn.AS_ApplyUpdates("SQL", Encoding.UTF8.GetBytes(args[5]), 0, out errores, ref owner);
            byte[] paquete = (byte[])kn.AS_GetRecords("SQL", -1, out registros, 0, "", ref parametros, ref owner);
            Console.WriteLine("Paquete leído: " + Encoding.UTF8.GetString(paquete));

            int retorno = kn.EjecutarSQL(new object[] { args[5] }, out salida, out error);
            Console.WriteLine("EjecutarSQL: " + retorno + " [" + string.Join(", ", (object[])salida) + "] error: '" + error + "'");

            kn.ActualizarSalidas(args[4]);
            kn.Dispose();
            return 0;
        }
    }
}
