/*
 * Declares the COM-facing contract for the adapter under a fixed GUID: Set_Appserver picks the
 * server and port, and the other calls mirror service operations but take COM-friendly object
 * values instead of object arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace KNmPtracBD
{
    [Guid("052CAEB4-926A-46BB-AE21-AFC3EE9B796F")]
    [ComVisible(true)]
    public interface IKNmPtrac
    {

        void Set_Appserver(string pStServidor, string pStPuerto);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);

    }
}
