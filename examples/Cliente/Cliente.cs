/*
 * Command-line client: it points a KNmPtrac at the server and port in the first two arguments and
 * logs in as the third. Only when login returns code 0 does it run the SQL in the fourth, printing
 * each call's code, returned data and error text.
 */
using System;
using KNmPtracBD;

namespace Cliente
{
    // Plays the Delphi client's part: Cliente.exe servidor puerto usuario sql
    public static class Cliente
    {
        public static void Main(string[] args)
        {
            KNmPtrac vServidor = new KNmPtrac();
            object vDatos;
            string vStError;

            vServidor.Set_Appserver(args[0], args[1]);

            int vCodigo = vServidor.ProgramLogin(new object[] { args[2] }, out vDatos, out vStError);
            // vDatos is cast to object[], so the printed list shows each element the call
            // returned.
            Console.WriteLine("ProgramLogin: " + vCodigo + " [" + string.Join(", ", (object[])vDatos) + "] " + vStError);

            if (vCodigo == 0)
            {
                vCodigo = vServidor.EjecutarSQL(new object[] { args[3] }, out vDatos, out vStError);
                Console.WriteLine("EjecutarSQL: " + vCodigo + " [" + string.Join(", ", (object[])vDatos) + "] " + vStError);
            }

            // Dispose runs on both paths, whether or not the SQL step was reached.
            vServidor.Dispose();
        }
    }
}
