using System;
using System.IO;
sealed class SettingsStore {
	private string storageFileName;
	private bool storageSaveToFile;
	private bool storageExists;
	private System.Xml.XmlDocument storageXML;
	private System.Xml.XmlElement storageElement;
	private System.Xml.XmlNode storageSection;
	private System.Xml.XmlNode storageKey;
	private string storageRoot;
	private bool isCaseDependent;
	private string xmlContent;

	/// <summary>
	/// When pSaveToFile is false, pXMLFilePath is read as the XML text itself, not as a path.
	/// </summary>
	public SettingsStore(string pXMLFilePath, string pRootName, bool pIsCaseDependent, bool pSaveToFile) {
		if (string.IsNullOrEmpty(pRootName))	storageRoot = "FileStorage_XML";
		else storageRoot = pRootName;
		isCaseDependent = pIsCaseDependent;
		// With case dependence on, the root, section and key names are all lowered, so "Main" and
		// "main" map to one node.
		if (isCaseDependent)	storageRoot = storageRoot.ToLower(); 
		SetContent(string.Empty);
		storageFileName = pXMLFilePath;
		storageSaveToFile = pSaveToFile;
		LoadOrCreateFromFile();
	}

	/// <summary>
	/// A store over the given XML text (or a file when saveToFile is set), under the default root.
	/// </summary>
	public SettingsStore(string xmlData, bool saveToFile) : this(xmlData, null, false, saveToFile) {
	}

	public string Content() {
		return xmlContent;
	}

	private void SetContent(string value) {
		xmlContent = value;
	}

	public string ReadString(string pSection, string pKey, string defaultValue) {
		string retval = defaultValue;
		// Before any load or write succeeds there is no document, and every read returns the
		// caller's default.
		if (!storageExists) return retval;
		if (isCaseDependent)	{
			pSection = pSection.ToLower();
			pKey = pKey.ToLower();
		}
		// Section and key are used as XPath expressions relative to the root, so they must be
		// valid element names.
		storageSection = storageElement.SelectSingleNode(pSection);
		if (storageSection == null) return retval;
		storageKey = storageSection.SelectSingleNode(pKey);
		if (storageKey == null) return retval;
		retval = storageKey.InnerText;
		return retval;
	}

	public bool ReadBool(string pSection, string pKey, bool defaultValue) {
		bool retval = defaultValue;
		string stringVal = ReadString(pSection, pKey, string.Empty);
		// An empty value counts as missing; any other text that is not "True" or "False" throws a
		// FormatException.
		if (stringVal != string.Empty)	retval = Convert.ToBoolean(stringVal);
		return retval;
	}

	public int ReadInt(string pSection, string pKey, int defaultValue) {
		int retval = defaultValue;
		string stringVal = ReadString(pSection, pKey, string.Empty);
		// Text that is not a whole number in Int32 range throws instead of falling back to the
		// default.
		if (stringVal != string.Empty)	retval = Convert.ToInt32(stringVal);
		return retval;
	}

	public void WriteString(string pSection, string pKey, string pValue, bool SaveImmediately) {
		// Writing to a store that failed to load starts a new empty document, and the old content
		// is never kept.
		if (!storageExists)	CreateMemory();
		if (isCaseDependent) {
			pSection = pSection.ToLower();
			pKey = pKey.ToLower();
		}
		storageSection = storageElement.SelectSingleNode(pSection);
		if (storageSection == null) {
			System.Xml.XmlNode createdNode = storageXML.CreateNode(System.Xml.XmlNodeType.Element, pSection, string.Empty);
			storageElement.AppendChild(createdNode);
			storageSection = createdNode;
		}
		storageKey = storageSection.SelectSingleNode(pKey);
		if (storageKey == null) {
			System.Xml.XmlNode createdNode = storageXML.CreateNode(System.Xml.XmlNodeType.Element, pKey, string.Empty);
			storageSection.AppendChild(createdNode);
			storageKey = createdNode;
		}
		storageKey.InnerText = pValue;
		// With SaveImmediately false, changes stay in memory until Save is called.
		if (SaveImmediately) Save();
	}

	public void WriteBool(string pSection, string pKey, bool pValue, bool SaveImmediately) {
		WriteString(pSection, pKey, System.Convert.ToString(pValue), SaveImmediately);
	}

	public void WriteInt(string pSection, string pKey, int pValue, bool SaveImmediately) {
		WriteString(pSection, pKey, System.Convert.ToString(pValue), SaveImmediately);
	}

	public void Save() {
		if (!storageExists) CreateMemory();
		if (storageSaveToFile) {
			storageXML.Save(storageFileName);
		} else {
			System.IO.StringWriter buffer = new System.IO.StringWriter();
			storageXML.Save(buffer);
			// In memory mode the serialized document is only readable through Content.
			SetContent(buffer.ToString());
		}
	}

	public void Release() {
		// Release clears the document but leaves storageExists true, so later reads or writes use
		// a stale root.
		storageXML = null;
	}

	private void LoadOrCreateFromFile() {
		System.IO.StringReader memoryReader = null; storageExists = false;
		if (storageSaveToFile) {
			if (!System.IO.File.Exists(storageFileName))	return;
		} else if (string.IsNullOrEmpty(storageFileName)) {
			return;
		}
		storageXML = new System.Xml.XmlDocument();
		// Clearing the resolver stops external DTDs or entities from being fetched while loading.
		storageXML.XmlResolver = null;
		try {
			if (storageSaveToFile) {
				storageXML.Load(storageFileName);
			} else {
				memoryReader = new System.IO.StringReader(storageFileName);
				storageXML.Load(memoryReader);
			}
		}
		catch {
			return;
		}
		storageElement = storageXML.DocumentElement;
		storageExists = true;
	}

	private void CreateMemory() {
		storageXML = new System.Xml.XmlDocument();
		System.Xml.XmlNode xmldec = storageXML.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
		_ = storageXML.AppendChild(xmldec);
		System.Xml.XmlElement root = storageXML.CreateElement(string.Empty, storageRoot, string.Empty);
		_ = storageXML.AppendChild(root);
		storageElement = root;
		storageExists = true;
	}
}
