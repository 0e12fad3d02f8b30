using System;
using System.IO;

internal sealed class AppSettings
{
	private AppContext host;

	private int revision;

	private string title;

	private string author;

	private int timeout;

	private bool readOnly;

	private int maxAge;

	private bool enabled;

	private bool autoSave;

	private string sourcePath;

	private string errorMessage;

	public AppSettings(AppContext host)
	{
		this.SetHost(host);
	}

	public AppContext GetHost()
	{
		return this.host;
	}

	public void SetHost(AppContext value)
	{
		this.host = value;
	}

	public int GetRevision()
	{
		return this.revision;
	}

	public void SetRevision(int value)
	{
		this.revision = value;
	}

	public string GetTitle()
	{
		return this.title;
	}

	public void SetTitle(string value)
	{
		this.title = value;
	}

	public string GetAuthor()
	{
		return this.author;
	}

	public void SetAuthor(string value)
	{
		this.author = value;
	}

	public int GetTimeout()
	{
		return this.timeout;
	}

	public void SetTimeout(int value)
	{
		this.timeout = value;
	}

	public bool GetReadOnly()
	{
		return this.readOnly;
	}

	public void SetReadOnly(bool value)
	{
		this.readOnly = value;
	}

	public int GetMaxAge()
	{
		return this.maxAge;
	}

	public void SetMaxAge(int value)
	{
		this.maxAge = value;
	}

	public bool GetEnabled()
	{
		return this.enabled;
	}

	public void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	public bool GetAutoSave()
	{
		return this.autoSave;
	}

	public void SetAutoSave(bool value)
	{
		this.autoSave = value;
	}

	public int DefaultTimeout()
	{
		return 360;
	}

	public string GetSourcePath()
	{
		return this.sourcePath;
	}

	private void SetSourcePath(string value)
	{
		this.sourcePath = value;
	}

	public string GetErrorMessage()
	{
		return this.errorMessage;
	}

	private void SetErrorMessage(string value)
	{
		this.errorMessage = value;
	}

	/// <summary>
	/// Returns true only when the settings load and the user closes the dialog with OK; a load
	/// failure reports the error through the host and shows no dialog.
	/// </summary>
	public bool ShowSettingsDialog()
	{
		bool result = false;
		if (!Load())
		{
			this.GetHost().ShowMessage(this.GetErrorMessage(), false);
			return result;
		}

		using (SettingsForm settingsForm = new SettingsForm())
		{
			settingsForm.SetSettings(this);
			if (settingsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				result = true;
			}
		}
		return result;
	}

	public bool Load()
	{
		bool result = false;
		// Cleared first so a failed decrypt, or a missing file, leaves no stale content from an
		// earlier load.
		SetSourcePath(string.Empty);

		string content;
		// A missing file is not an error: the store is built from empty content and every value
		// takes its default, e.g. MaxAge 600, Enabled true, AutoSave false.
		if (File.Exists(this.GetHost().GetSettingsFile()))
		{
			content = string.Empty;
			if (!SecureStorage.TryLoadEncryptedFile(this.GetHost().GetSettingsFile(), out content))
			{
				this.SetErrorMessage(string.Format(StringTable.iv(1764312364), this.GetHost().GetSettingsFile()));
				return result;
			}

			// SourcePath holds the decrypted settings text, not a file path; the store below
			// parses it.
			this.SetSourcePath(content);
		}

		SettingsStore store = new SettingsStore(this.GetSourcePath(), false);
		this.SetRevision(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764312209), 0));
		this.SetTitle(store.ReadString(StringTable.iv(1764295116), StringTable.iv(1764312254), string.Empty));
		this.SetAuthor(store.ReadString(StringTable.iv(1764295116), StringTable.iv(1764312280), string.Empty));
		this.SetReadOnly(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764312263), false));
		// Timeout is read from the file only when ReadOnly is set; otherwise the stored value is
		// ignored and DefaultTimeout (360) is used, so ReadOnly must be read before this line.
		if (this.GetReadOnly())
			this.SetTimeout(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764312088), this.DefaultTimeout()));
		else
			this.SetTimeout(this.DefaultTimeout());

		this.SetMaxAge(store.ReadInt(StringTable.iv(1764295116), StringTable.iv(1764312066), 600));
		this.SetEnabled(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764312111), true));
		this.SetAutoSave(store.ReadBool(StringTable.iv(1764295116), StringTable.iv(1764312130), false));
		store.Release();
		store = null;
		result = true;
		return result;
	}

	public bool Save()
	{
		bool result = false;

		SettingsStore store = new SettingsStore(string.Empty, false);
		// Each key here must match the key Load reads under the same section, or a saved value
		// comes back as its default.
		store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764312209), this.GetRevision(), false);
		store.WriteString(StringTable.iv(1764295116), StringTable.iv(1764312254), this.GetTitle(), false);
		store.WriteString(StringTable.iv(1764295116), StringTable.iv(1764312280), this.GetAuthor(), false);
		store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764312263), this.GetReadOnly(), false);
		store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764312088), this.GetTimeout(), false);
		store.WriteInt(StringTable.iv(1764295116), StringTable.iv(1764312066), this.GetMaxAge(), false);
		store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764312111), this.GetEnabled(), false);
		store.WriteBool(StringTable.iv(1764295116), StringTable.iv(1764312130), this.GetAutoSave(), false);
		store.Save();

		// Only reached after store.Save(), so Content() holds every value written above.
		if (!SecureStorage.SaveEncryptedFile(this.GetHost().GetSettingsFile(), store.Content()))
		{
			// On failure SourcePath keeps its previous content and the method returns false.
			this.SetErrorMessage(string.Format(StringTable.iv(1764312181), this.GetHost().GetSettingsFile()));
		}
		else
		{
			// Keeps SourcePath equal to what is now on disk, matching what Load would produce.
			this.SetSourcePath(store.Content());
			result = true;
		}

		store.Release();
		store = null;
		return result;
	}

	/// <summary>
	/// Overwrites Title, Revision and Author with the host's current values; nothing is persisted
	/// until Save is called.
	/// </summary>
	public void CopyFromHost()
	{
		this.SetTitle(this.GetHost().GetDatabase().GetCompanyInfo().Title);
		this.SetRevision(this.GetHost().GetDatabase().GetRevision());
		this.SetAuthor(this.GetHost().GetDatabase().GetCompanyInfo().Author);
	}
}

public sealed class ColumnDescriptor
{
	public readonly string Name;

	public readonly string Key;

	public readonly ColumnType DataType;

	public readonly int Length;

	public ColumnDescriptor(string name, ColumnType dataType, int length)
	{
		this.Name = name;
		// Key is the lower-cased name for case-insensitive lookup; a null name throws here.
		this.Key = name.ToLower();
		this.DataType = dataType;
		this.Length = length;
	}
}
