using KactusServidor;
using KAcCtrvcBD;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Xunit;

namespace KAcCtrvcBD.Tests
{
    // One class, so that its tests run one after another; each opens the stand-in server
    // on the same port and uses a provider of its own (the stand-in's records are static).
    public class KAcCtrvcTests : IDisposable
    {
        const string Puerto = "8531";
        /// <summary>
        /// xUnit builds a new instance for every test, so this initializer opens a fresh host
        /// before each test, while the records in KAcCtrvcWCF.Datos outlive it because they are
        /// static.
        /// </summary>
        ServiceHost host = KAcCtrvcWCF.Abrir(Puerto);

        public void Dispose()
        {
            // Closing frees the port for the next test's Abrir, and closes whichever host the
            // field holds, including the one replaced in ReconectaEIniciaSesionDeNuevo.
            host.Close();
        }

        /// <summary>
        /// The login result is ignored, so Conectar("") returns an object whose login failed with
        /// "Usuario requerido", which ReconectaEIniciaSesionDeNuevo relies on.
        /// </summary>
        static KAcCtrvc Conectar(string usuario)
        {
            KAcCtrvc kactus = new KAcCtrvc();
            kactus.Set_Appserver("localhost", Puerto);
            object datos;
            string error;
            kactus.ProgramLogin(new object[] { usuario }, out datos, out error);
            return kactus;
        }

        static void Guardar(Midas.IAppServer kactus, string proveedor, params string[] registros)
        {
            int errores;
            object owner = null;
            Assert.Equal(DBNull.Value, kactus.AS_ApplyUpdates(proveedor, Encoding.UTF8.GetBytes(string.Join("\n", registros)), 0, out errores, ref owner));
        }

        /// <summary>
        /// cuantos is passed on as Count: -1 returns every record, any other value the first that
        /// many, with recsOut set to how many came back.
        /// </summary>
        static string Leer(Midas.IAppServer kactus, string proveedor, int cuantos, out int recsOut)
        {
            object parametros = DBNull.Value;
            object owner = null;
            object paquete = kactus.AS_GetRecords(proveedor, cuantos, out recsOut, 0, null, ref parametros, ref owner);
            Assert.Equal("", parametros);
            return Encoding.UTF8.GetString((byte[])paquete);
        }

        [Fact]
        public void Login()
        {
            KAcCtrvc kactus = new KAcCtrvc();
            kactus.Set_Appserver("localhost", Puerto);
            object datos;
            string error;

            Assert.Equal(0, kactus.ProgramLogin(new object[] { "ana" }, out datos, out error));
            Assert.Equal("ana", ((object[])datos)[0]);

            Assert.Equal(1, kactus.ProgramLogin(new object[] { "" }, out datos, out error));
            Assert.Equal("Usuario requerido", error);
        }

        [Fact]
        public void GuardaYLeeRegistros()
        {
            KAcCtrvc kactus = Conectar("ana");
            Guardar(kactus, "guardar", "1;Ana", "2;Luis", "3;Eva");

            int recsOut;
            Assert.Equal("1;Ana\n2;Luis", Leer(kactus, "guardar", 2, out recsOut));
            Assert.Equal(2, recsOut);

            // A save whose answer comes too late is not sent again: the server may have applied it.
            ((IContextChannel)typeof(KAcCtrvc).GetField("com", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(kactus)).OperationTimeout = TimeSpan.FromMilliseconds(500);
            // ocupado makes the test wait until servidorLento holds the lock on Datos, so the save
            // below blocks on the server for about 1.5 s, past the 500 ms OperationTimeout set on
            // the private channel field.
            ManualResetEventSlim ocupado = new ManualResetEventSlim();
            Thread servidorLento = new Thread(() => { lock (KAcCtrvcWCF.Datos) { ocupado.Set(); Thread.Sleep(1500); } });
            servidorLento.Start();
            ocupado.Wait();
            COMException e = Assert.Throws<COMException>(() => Guardar(kactus, "guardar", "4;Ana"));
            Assert.StartsWith("System.TimeoutException", e.Message);
            servidorLento.Join();
            // Once the lock is released the blocked save completes, so reading all records through
            // a new connection shows 4;Ana exactly once.
            Assert.Equal("1;Ana\n2;Luis\n3;Eva\n4;Ana", Leer(Conectar("ana"), "guardar", -1, out recsOut));
        }

        [Fact]
        public void OperacionesDelProveedor()
        {
            KAcCtrvc kactus = Conectar("ana");
            // 2;Luis and 2;Otro share the key 2, the text before the first semicolon, which the
            // row and execute calls below match on.
            Guardar(kactus, "proveedor", "1;Ana", "2;Luis", "2;Otro");
            object owner = null;

            Assert.Contains("proveedor", ((string)kactus.AS_GetProviderNames()).Split(';'));
            Assert.Equal(3, kactus.AS_GetParams("proveedor", ref owner));
            Assert.Equal("1;Ana", Encoding.UTF8.GetString((byte[])kactus.AS_RowRequest("proveedor", "1", 0, ref owner)));

            object llave = "2";
            // AS_Execute removes every record with key 2 and writes the number removed, 2, back
            // into the ref parameter, leaving one of the three.
            kactus.AS_Execute("proveedor", null, ref llave, ref owner);
            Assert.Equal(2, llave);
            Assert.Equal(1, kactus.AS_GetParams("proveedor", ref owner));

            Assert.Equal("a;7", kactus.AS_DataRequest("proveedor", new object[] { "a", 7 }));
            Assert.Equal("", kactus.AS_DataRequest("proveedor", DBNull.Value));
        }

        [Fact]
        public void OperacionesDelPuente()
        {
            KAcCtrvc kactus = Conectar("ana");
            object salida;
            string error;

            Assert.Equal(2, kactus.Generic(new object[] { "x", 1 }, out salida));
            Assert.Equal(new object[] { "x", 1 }, (object[])salida);
            Assert.Equal(1, kactus.Generic(DBNull.Value, out salida));

            Assert.InRange(kactus.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

            kactus.ActualizarSalidas("NOM01");
            kactus.AsignaEmpresa(new object[] { "EMP01" });
            // Anota adds to Registro under this same lock, so the list is not read while it is
            // being changed.
            lock (KAcCtrvcWCF.Registro)
            {
                Assert.Contains("Salida: NOM01", KAcCtrvcWCF.Registro);
                Assert.Contains("Empresa: EMP01", KAcCtrvcWCF.Registro);
            }

            kactus.BuscarPathProgramaArreglo(new object[] { "NOM01", "NOM02" }, "-a", "U", "ana", out salida);
            Assert.Equal(new object[] { "NOM01.exe -a", "NOM02.exe -a" }, (object[])salida);

            Assert.Equal(3, kactus.GenerarRMT(new object[] { 1, 2, 3 }));

            Assert.Equal(0, kactus.EjecutarSQL(new object[] { "select 1" }, out salida, out error));
            Assert.Equal(new object[] { "select 1" }, (object[])salida);
            Assert.Equal(1, kactus.EjecutarSQL(new object[] { "" }, out salida, out error));
            Assert.Equal("Sentencia vacía", error);
        }

        [Fact]
        public void FallaDelServidorLlegaComoCOMException()
        {
            KAcCtrvc kactus = Conectar("ana");
            int recsOut;

            COMException e = Assert.Throws<COMException>(() => Leer(kactus, "no_existe", -1, out recsOut));
            Assert.Equal("Proveedor no existe: no_existe", e.Message);
        }

        [Fact]
        public void ReconectaEIniciaSesionDeNuevo()
        {
            KAcCtrvc kactus = Conectar("ana");
            KAcCtrvc sinUsuario = Conectar("");
            Guardar(kactus, "reconexion", "1;Ana", "2;Luis");

            // Restarting the host drops both server sessions, while the saved records survive in
            // the static Datos.
            host.Close();
            host = KAcCtrvcWCF.Abrir(Puerto);

            int recsOut;
            // Sessions on the new host start with no user, so this read succeeds only because the
            // login as ana is made again.
            Assert.Equal("1;Ana\n2;Luis", Leer(kactus, "reconexion", -1, out recsOut));
            Assert.Equal(2, recsOut);

            COMException e = Assert.Throws<COMException>(() => Leer(sinUsuario, "reconexion", -1, out recsOut));
            // The text is the login's "Usuario requerido", not the session check's "Sesión no
            // iniciada", so the empty-name login was retried and failed.
            Assert.Equal("Usuario requerido", e.Message);
        }

        [Fact]
        public void DisposeCierraElCanal()
        {
            KAcCtrvc kactus = Conectar("ana");
            kactus.Dispose();

            Assert.Throws<COMException>(() => kactus.AS_GetProviderNames());
        }
    }
}
