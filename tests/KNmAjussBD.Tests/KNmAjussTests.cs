using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmAjussBD;
using Xunit;

namespace KNmAjussBD.Tests
{
    // Each test opens the stand-in server on a loopback port of its own and joins a real KNmAjuss to it.
    public class KNmAjussTests : IDisposable
    {
        /// <summary>
        /// This is the base address with the free port. It is reused when the host is reopened, so
        /// the client's address stays valid.
        /// </summary>
        private readonly string direccion;
        private ServiceHost host;
        private readonly KNmAjuss kn = new KNmAjuss();
        /// <summary>
        /// This buffer collects what the server writes to Console, which is how tests see which
        /// operations arrived and with what arguments.
        /// </summary>
        private readonly StringWriter consola = new StringWriter();
        private readonly TextWriter consolaOriginal = Console.Out;

        public KNmAjussTests()
        {
            // Port 0 makes the system pick a free port, and the listener is stopped at once so the
            // service host can take it.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            direccion = "net.tcp://127.0.0.1:" + ((IPEndPoint)libre.LocalEndpoint).Port + "/";
            libre.Stop();
            // The writer is synchronized because the service writes from WCF threads while the
            // test reads the buffer.
            Console.SetOut(TextWriter.Synchronized(consola));
            host = AppServer.Program.Abrir(direccion);
            kn.Set_Appserver(direccion, "KNmAjussWCF");
        }

        public void Dispose()
        {
            Console.SetOut(consolaOriginal);
            host.Abort();
        }

        private void Ingresar(string clave)
        {
            object salida;
            string error;
            // The result is not checked, because with an empty clave the server refuses the login
            // and some tests rely on that.
            kn.ProgramLogin(new object[] { "ana", clave }, out salida, out error);
        }

        // Under Mono only the first call on a dropped channel meets it as a TimeoutException; later
        // calls on that channel get an IOException, so each case below starts from a channel of its own.
        private void IngresarYReiniciarServidor(string clave)
        {
            Ingresar(clave);
            // Aborting drops the client's session, and the reopened host has no login in it, so
            // the client's next call meets a dead channel.
            host.Abort();
            host = AppServer.Program.Abrir(direccion);
        }

        [Fact]
        public void ProgramLogin_DevuelveLaRespuestaDelServidor()
        {
            object salida;
            string error;
            Assert.Equal(0, kn.ProgramLogin(new object[] { "ana", "clave" }, out salida, out error));
            Assert.Equal(new object[] { "ana" }, (object[])salida);

            // An empty clave is rejected, and the client passes the server's return code and text
            // through unchanged.
            Assert.Equal(1, kn.ProgramLogin(new object[] { "ana", "" }, out salida, out error));
            Assert.Equal("Usuario o clave no válidos", error);

            // With no server, the login reports failure through its result and a non-empty error
            // instead of throwing.
            host.Abort();
            Assert.Equal(1, kn.ProgramLogin(new object[] { "ana", "clave" }, out salida, out error));
            Assert.NotEqual("", error);
        }

        [Fact]
        public void DatosDelProveedor_SeGuardanYSeLeen()
        {
            Ingresar("clave");
            byte[] delta = { 1, 2, 3 };
            int errores, registros;
            object owner = "", parametros = DBNull.Value;
            // The server returns null, which the client gives back as DBNull.Value.
            Assert.Equal(DBNull.Value, kn.AS_ApplyUpdates("Empleados", delta, 0, out errores, ref owner));
            Assert.Equal(0, errores);

            Assert.Equal(delta, (byte[])kn.AS_GetRecords("Empleados", -1, out registros, 0, null, ref parametros, ref owner));
            Assert.Equal("", parametros);
            // The provider store is static and shared by all sessions, so Contains tolerates names
            // left by other tests.
            Assert.Contains("Empleados", ((string)kn.AS_GetProviderNames()).Split(','));
        }

        [Fact]
        public void PeticionesDelProveedor_LleganAlServidor()
        {
            Ingresar("clave");
            object owner = "dueño", parametros = "p";
            // DBNull.Value reaches the server as an empty array, so the log shows {} and the join
            // gives "".
            Assert.Equal("", kn.AS_DataRequest("Empleados", DBNull.Value));
            Assert.Contains("AS_DataRequest Empleados {}", consola.ToString());
            Assert.Equal("dueño", kn.AS_GetParams("Empleados", ref owner));
            Assert.Equal("fila", kn.AS_RowRequest("Empleados", "fila", 1, ref owner));
            kn.AS_Execute("Empleados", "update x", ref parametros, ref owner);
            Assert.Contains("AS_Execute Empleados update x p dueño", consola.ToString());
        }

        [Fact]
        public void FuncionesDelServidor_DevuelvenLoQueCalculaElServidor()
        {
            Ingresar("clave");
            object[] entrada = { "a", 2 };
            object salida;
            string error;
            // DBNull.Value goes up as a one-element array holding "", so the server echoes it and
            // returns its length, 1.
            Assert.Equal(1, kn.Generic(DBNull.Value, out salida));
            Assert.Equal(new object[] { "" }, (object[])salida);
            Assert.InRange(kn.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            kn.ActualizarSalidas("KNM001");
            kn.AsignaEmpresa(entrada);
            Assert.Contains("ActualizarSalidas KNM001", consola.ToString());
            Assert.Contains("AsignaEmpresa {a, 2}", consola.ToString());

            kn.BuscarPathProgramaArreglo(entrada, "", "A", "ana", out salida);
            Assert.Equal(entrada, (object[])salida);
            Assert.Equal(2, kn.GenerarRMT(entrada));
            Assert.Equal(0, kn.EjecutarSQL(entrada, out salida, out error));
            Assert.Equal(entrada, (object[])salida);
            Assert.Equal("", error);
            kn.Procesar(entrada, out salida, out error);
            Assert.Equal(entrada, (object[])salida);
            kn.NuevasNovedades(entrada, out salida, out error);
            Assert.Equal(entrada, (object[])salida);
            kn.BorrarSimulacion(entrada, out salida, out error);
            Assert.Equal(entrada, (object[])salida);
            kn.Progreso(entrada, out salida, out error);
            Assert.Equal(entrada, (object[])salida);
            kn.AsignarLotes(entrada, out salida, out error);
            Assert.Equal(entrada, (object[])salida);
            Assert.Equal(0, kn.ExecRemoteFunction("Calcular", entrada, out salida, out error));
            Assert.Equal(new object[] { "Calcular", "a", 2 }, (object[])salida);
        }

        [Fact]
        public void LlamadaSinIngreso_DaElTextoDelServidor()
        {
            object salida;
            // The server's FaultException text comes back unchanged as the COMException message.
            COMException ex = Assert.Throws<COMException>(() => kn.Generic(new object[] { "a" }, out salida));
            Assert.Equal("Generic: no hay un ingreso válido en esta sesión", ex.Message);
        }

        [Fact]
        public void CanalCaido_SeAvisaOSeReconecta()
        {
            object salida;
            string error;
            IngresarYReiniciarServidor("clave");
            // The first call on the dropped channel surfaces as a COMException with the timeout
            // text.
            COMException ex = Assert.Throws<COMException>(() => kn.Generic(new object[] { "a" }, out salida));
            Assert.Contains("El tiempo de inactividad ha sido superado", ex.Message);

            // Calling Set_Appserver again gives the next case a channel of its own.
            kn.Set_Appserver(direccion, "KNmAjussWCF");
            IngresarYReiniciarServidor("clave");
            // Procesar does not throw here. It returns 0, leaves salida as 0 and puts the failure
            // in error.
            Assert.Equal(0, kn.Procesar(new object[] { "a" }, out salida, out error));
            Assert.Equal(0, salida);
            Assert.NotEqual("", error);

            kn.Set_Appserver(direccion, "KNmAjussWCF");
            IngresarYReiniciarServidor("clave");
            // Progreso succeeds on the new host and echoes its input, so the client logged in
            // again and retried.
            Assert.Equal(0, kn.Progreso(new object[] { "a" }, out salida, out error));
            Assert.Equal(new object[] { "a" }, (object[])salida);
        }

        [Fact]
        public void CanalCaido_LosCambiosNoSeEnvianDosVeces()
        {
            object salida, owner = "";
            string error;
            int errores;
            IngresarYReiniciarServidor("clave");
            // Calls that change data fail on the dropped channel instead of being retried.
            COMException ex = Assert.Throws<COMException>(() => kn.EjecutarSQL(new object[] { "insert" }, out salida, out error));
            Assert.Contains("El tiempo de inactividad ha sido superado", ex.Message);

            kn.Set_Appserver(direccion, "KNmAjussWCF");
            IngresarYReiniciarServidor("clave");
            ex = Assert.Throws<COMException>(() => kn.AS_ApplyUpdates("Empleados", new byte[] { 1 }, 0, out errores, ref owner));
            Assert.Contains("El tiempo de inactividad ha sido superado", ex.Message);
            // The log shows neither change reached the new host, so nothing was sent twice.
            Assert.DoesNotContain("EjecutarSQL", consola.ToString());
            Assert.DoesNotContain("AS_ApplyUpdates", consola.ToString());
        }

        [Fact]
        public void CanalCaido_TrasIngresoRechazado_DaElErrorDelServidor()
        {
            // The last login was refused, so Progreso's recovery on the new host fails, with the
            // server's login text as the message.
            IngresarYReiniciarServidor("");
            object salida;
            string error;
            COMException ex = Assert.Throws<COMException>(() => kn.Progreso(new object[] { "a" }, out salida, out error));
            Assert.Equal("Usuario o clave no válidos", ex.Message);
        }

        [Fact]
        public void TrasDispose_LaLlamadaFalla()
        {
            Ingresar("clave");
            // After Dispose any call throws a COMException.
            kn.Dispose();
            object salida;
            Assert.Throws<COMException>(() => kn.Generic(new object[] { "a" }, out salida));
        }
    }
}
