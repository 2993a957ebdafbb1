using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlRootAttribute("module", Namespace="", IsNullable=false)]
public class moduleType {
    public static moduleType Load(string xml)
    {
        XmlSerializer ser = null;
        try
        {
            ser = new XmlSerializer(typeof(moduleType));
        }
        catch (Exception exception)
        {
            LANDETROLoggingUtils.LANDETROLog.LogError(@"Exception caught: {0}", exception.Message);
        }
        return (moduleType)ser.Deserialize(new StringReader(xml));
    }
	
	private callType callField;
	
	private resultsType resultsField;
	
	private actionType actionField;
	
	private string nameField;
	
	private string idField;

    public moduleType()
	{
	}

	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
	public callType call 
	{
		get 
		{
			return this.callField;
		}
		set 
		{
			this.callField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
	public resultsType results 
	{
		get 
		{
			return this.resultsField;
		}
		set 
		{
			this.resultsField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
	public actionType action 
	{
		get 
		{
			return this.actionField;
		}
		set 
		{
			this.actionField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string name 
	{
		get 
		{
			return this.nameField;
		}
		set 
		{
			this.nameField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
	public string ID 
	{
		get 
		{
			return this.idField;
		}
		set 
		{
			this.idField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class callType {
	
	private paramType[] paramsField;
	
	private string callerField;
	
	private string moduleField;
	
	private string run_in_backgroundField;
	
	private string methodField;
	
	private string broadcastField;
	
	/// <remarks/>
	[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
	[System.Xml.Serialization.XmlArrayItemAttribute("param", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
	public paramType[] @params {
		get {
			return this.paramsField;
		}
		set {
			this.paramsField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string caller {
		get {
			return this.callerField;
		}
		set {
			this.callerField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string module {
		get {
			return this.moduleField;
		}
		set {
			this.moduleField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
	public string run_in_background {
		get {
			return this.run_in_backgroundField;
		}
		set {
			this.run_in_backgroundField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string method {
		get {
			return this.methodField;
		}
		set {
			this.methodField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
	public string broadcast {
		get {
			return this.broadcastField;
		}
		set {
			this.broadcastField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class paramType {
	
	private string nameField;
	
	private string idField;
	
	private string valueField;
	
	private string typeField;
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string name {
		get {
			return this.nameField;
		}
		set {
			this.nameField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
	public string ID {
		get {
			return this.idField;
		}
		set {
			this.idField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string value {
		get {
			return this.valueField;
		}
		set {
			this.valueField = value;
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
	public string type {
		get {
			return this.typeField;
		}
		set {
			this.typeField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class actionType {
	
	private string idField;
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
	public string id {
		get {
			return this.idField;
		}
		set {
			this.idField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class resultType {
	
	private string typeField;
	
	/// <remarks/>
	[System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
	public string type {
		get {
			return this.typeField;
		}
		set {
			this.typeField = value;
		}
	}
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class resultsType {
	
	private resultType resultField;
	
	/// <remarks/>
	[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
	public resultType result {
		get {
			return this.resultField;
		}
		set {
			this.resultField = value;
		}
	}
}
