namespace KNmPtracBD.ServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmPtracWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKNmPtracWCF {
        
        #region Auto-opened operation contract IKNmPtracWCF.AS_ApplyUpdates(String, Object, Int32, Int32, Object)
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmPtracWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.AS_GetRecords(String, Int32, Int32, Int32, String, Object, Object)
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmPtracWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.AS_DataRequest(String, Object)
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmPtracWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.AS_GetProviderNames()
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmPtracWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.AS_GetParams(String, Object)
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/AS_GetParams", ReplyAction="http://kactus/IKNmPtracWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.AS_RowRequest(String, Object, Int32, Object)
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmPtracWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.AS_Execute(String, String, Object, Object)
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/AS_Execute", ReplyAction="http://kactus/IKNmPtracWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.ProgramLogin(Object[], Object[], Int32, String)
        
        /// <summary>
        /// The ProgramLogin service operation.
        /// </summary>
        /// <param name="pDataIN">There are no comments for pDataIN in the schema.</param>
        /// <param name="pDataOUT">There are no comments for pDataOUT in the schema.</param>
        /// <param name="pStError">There are no comments for pStError in the schema.</param>
        /// <returns>The return value contains the following properties:
        /// <list type="table">
        ///     <listheader>
        ///         <term>Property</term> 
        ///         <description>Description</description>
        ///     </listheader>
        ///     <item>
        ///         <term>pDataOUT</term> 
        ///         <description>There are no comments for pDataOUT in the schema.</description> 
        ///     </item>
        ///     <item>
        ///         <term>pStError</term> 
        ///         <description>There are no comments for pStError in the schema.</description> 
        ///     </item>
        /// </list>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/ProgramLogin", ReplyAction="http://kactus/IKNmPtracWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.Generic(Object[], Object[], Int32)
        
        /// <summary>
        /// The Generic service operation.
        /// </summary>
        /// <param name="pDataIN">There are no comments for pDataIN in the schema.</param>
        /// <param name="pDataOUT">There are no comments for pDataOUT in the schema.</param>
        /// <returns>The return value contains the following properties:
        /// <list type="table">
        ///     <listheader>
        ///         <term>Property</term> 
        ///         <description>Description</description>
        ///     </listheader>
        ///     <item>
        ///         <term>pDataOUT</term> 
        ///         <description>There are no comments for pDataOUT in the schema.</description> 
        ///     </item>
        /// </list>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/Generic", ReplyAction="http://kactus/IKNmPtracWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.BuscarFechaServidor()
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmPtracWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.ActualizarSalidas(String)
        
        /// <summary>
        /// The ActualizarSalidas service operation.
        /// </summary>
        /// <param name="pStCodProg">There are no comments for pStCodProg in the schema.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmPtracWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.BuscarPathProgramaArreglo(Object[], String, String, String, Object[], Int32)
        
        /// <summary>
        /// The BuscarPathProgramaArreglo service operation.
        /// </summary>
        /// <param name="pArrPrograma">There are no comments for pArrPrograma in the schema.</param>
        /// <param name="pStParams">There are no comments for pStParams in the schema.</param>
        /// <param name="pStTipUsua">There are no comments for pStTipUsua in the schema.</param>
        /// <param name="pStCodUsua">There are no comments for pStCodUsua in the schema.</param>
        /// <param name="pDataOUT">There are no comments for pDataOUT in the schema.</param>
        /// <returns>The return value contains the following properties:
        /// <list type="table">
        ///     <listheader>
        ///         <term>Property</term> 
        ///         <description>Description</description>
        ///     </listheader>
        ///     <item>
        ///         <term>pDataOUT</term> 
        ///         <description>There are no comments for pDataOUT in the schema.</description> 
        ///     </item>
        /// </list>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmPtracWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.GenerarRMT(Object[])
        
        /// <summary>
        /// The GenerarRMT service operation.
        /// </summary>
        /// <param name="pDataIN">There are no comments for pDataIN in the schema.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/GenerarRMT", ReplyAction="http://kactus/IKNmPtracWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.AsignaEmpresa(Object[])
        
        /// <summary>
        /// The AsignaEmpresa service operation.
        /// </summary>
        /// <param name="pDataIN">There are no comments for pDataIN in the schema.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmPtracWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        #endregion
        
        #region Auto-opened operation contract IKNmPtracWCF.EjecutarSQL(Object[], Object[], Int32, String)
        
        /// <summary>
        /// The EjecutarSQL service operation.
        /// </summary>
        /// <param name="pDataIN">There are no comments for pDataIN in the schema.</param>
        /// <param name="pDataOUT">There are no comments for pDataOUT in the schema.</param>
        /// <param name="pStError">There are no comments for pStError in the schema.</param>
        /// <returns>The return value contains the following properties:
        /// <list type="table">
        ///     <listheader>
        ///         <term>Property</term> 
        ///         <description>Description</description>
        ///     </listheader>
        ///     <item>
        ///         <term>pDataOUT</term> 
        ///         <description>There are no comments for pDataOUT in the schema.</description> 
        ///     </item>
        ///     <item>
        ///         <term>pStError</term> 
        ///         <description>There are no comments for pStError in the schema.</description> 
        ///     </item>
        /// </list>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPtracWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmPtracWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
        #endregion
    }
}
