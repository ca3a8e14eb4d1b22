using System;
using System.Xml;
using System.Xml.Serialization;


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute("fw", Namespace="", IsNullable=false)]
public class FirmwareManifest {

    private string fwmodelField;

    private string fwversionField;

    private string fwfileField;

    private fwDependency[] dependencyField;

    private string versionField;

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string fwmodel {
        get {
            return this.fwmodelField;
        }
        set {
            this.fwmodelField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string fwversion {
        get {
            return this.fwversionField;
        }
        set {
            this.fwversionField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string fwfile {
        get {
            return this.fwfileField;
        }
        set {
            this.fwfileField = value;
        }
    }

	[System.Xml.Serialization.XmlElementAttribute("dependency", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public fwDependency[] dependency 
	{
        get 
		{
            return this.dependencyField;
        }
        set 
		{
            this.dependencyField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class lista_devicesLista_device {
    
    private string urlField;
    
    private string modelField;
    
    [System.Xml.Serialization.XmlElementAttribute("url", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string url {
        get {
            return this.urlField;
        }
        set {
            this.urlField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string model {
        get {
            return this.modelField;
        }
        set {
            this.modelField = value;
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute("lista_devices", Namespace="", IsNullable=false)]
public class lista_devices {
    
    private System.Collections.Generic.List<lista_devicesLista_device> lista_deviceField;
    
    [System.Xml.Serialization.XmlElementAttribute("lista_device", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.Collections.Generic.List<lista_devicesLista_device> lista_device {
        get {
            return this.lista_deviceField;
        }
        set {
            this.lista_deviceField = value;
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class fwDependency {
    
    private string modelField;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string model {
        get {
            return this.modelField;
        }
        set {
            this.modelField = value;
        }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}
