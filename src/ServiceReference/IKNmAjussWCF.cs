namespace KNmAjussBD.ServiceReference {
    
    
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmAjussWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public partial interface IKNmAjussWCF {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmAjussWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmAjussWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmAjussWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmAjussWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AS_GetParams", ReplyAction="http://kactus/IKNmAjussWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmAjussWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AS_Execute", ReplyAction="http://kactus/IKNmAjussWCF/AS_ExecuteResponse")]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/ProgramLogin", ReplyAction="http://kactus/IKNmAjussWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/Generic", ReplyAction="http://kactus/IKNmAjussWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmAjussWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmAjussWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmAjussWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/GenerarRMT", ReplyAction="http://kactus/IKNmAjussWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmAjussWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmAjussWCF/EjecutarSQLResponse")]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/Procesar", ReplyAction="http://kactus/IKNmAjussWCF/ProcesarResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/NuevasNovedades", ReplyAction="http://kactus/IKNmAjussWCF/NuevasNovedadesResponse")]
        int NuevasNovedades(object[] pDataIn, out object[] pDataOut, out string pStError);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/BorrarSimulacion", ReplyAction="http://kactus/IKNmAjussWCF/BorrarSimulacionResponse")]
        int BorrarSimulacion(object[] pDataIn, out object[] pDataOut, out string pStError);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/Progreso", ReplyAction="http://kactus/IKNmAjussWCF/ProgresoResponse")]
        int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/AsignarLotes", ReplyAction="http://kactus/IKNmAjussWCF/AsignarLotesResponse")]
        int AsignarLotes(object[] pDataIn, out object[] pDataOut, out string pStError);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmAjussWCF/ExecRemoteFunction", ReplyAction="http://kactus/IKNmAjussWCF/ExecRemoteFunctionResponse")]
        int ExecRemoteFunction(string FunctionName, object[] pDataIn, out object[] pDataOut, out string pStError);
    }
}
