/*
 * Shows a status or error message in a window and prepends each shown entry to an error log.
 * Result holds a status code, a message and optional details, and records the assembly that
 * constructed it. Each Show or ShowDialog call builds a new Information window, whose constructor
 * writes the log entry before the window appears. The log sits in a subfolder of the common
 * application data folder named after that assembly's title. The window can expand to show the
 * details and can mail the whole log.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Drawing;
using DevComponents.DotNetBar.Controls;


using DevComponents.DotNetBar;

namespace Return
{
	/// <summary>
	/// Result is een standaard formaat voor boodschappen
	/// (OK, BUSY, WRONG_PARAM, WARNING, ERROR, EXCEPTION)
	/// </summary>
	public enum RESULT : int
	{
		/// <summary>
		/// Member names reach the user: the window title uses ToString() unchanged, and
		/// Result.ResultVal swaps underscores for spaces, so renaming a member changes visible
		/// text.
		/// </summary>
		OK					= 0,
		BUSY				= 1,
		RECEIVED			= 2,
		SEND				= 3,
		NOT_IMPLEMENTED		= 4,
		NOT_ASSIGNED		= 5,
		CANCELED			= 6,
		WRONG_PARAM			= -1,
		WARNING				= -2,
		ERROR				= -3,
		TIMEOUT				= -4
	};

	/// <summary>
	/// Show overloads open a non-modal window that is not disposed here, while ShowDialog overloads
	/// dispose the window after it closes. Every call writes a log entry.
	/// </summary>
	public class Result
	{
		private RESULT m_result;
		private string m_information;
		private string m_AdditionalInfo;
		private bool m_sendButton;
		/// <summary>
		/// Taken from Assembly.GetCallingAssembly() in each constructor, so the log folder and
		/// product name follow the code that created this Result, not this library.
		/// </summary>
		private Assembly assembly;

		/// <summary>
		/// The setter fills Information only when it is already the empty string. In the
		/// constructors it runs while m_information is still null, so it has no effect there. After
		/// new Result(), setting ResultVal to NOT_IMPLEMENTED sets Information to "NOT
		/// IMPLEMENTED".
		/// </summary>
		public RESULT ResultVal
		{
			set
			{
				m_result = value;
				if (Information == "")
					Information = value.ToString().Replace("_", " ");
			}
			get
			{
				return m_result;
			}
		}

		public string Information
		{
			set
			{
				m_information = value;
			}
			get
			{
				return m_information;
			}
		}

		public string AdditionalInfo
		{
			set
			{
				m_AdditionalInfo = value;
			}
			get
			{
				return m_AdditionalInfo;
			}
		}

		public bool SendButton
		{
			set
			{
				m_sendButton = value;
			}
			get
			{
				return m_sendButton;
			}
		}

		public Result()
		{
			ResultVal = RESULT.OK;
			Information = "";
			AdditionalInfo = "";
			SendButton = false;
			assembly = Assembly.GetCallingAssembly();
		}

		public Result(RESULT resultVal, string info)
		{
			ResultVal	= resultVal;
			Information = info;
			AdditionalInfo ="";
			SendButton = false;
			assembly = Assembly.GetCallingAssembly();
		}

		public Result(RESULT resultVal, string info, string additionalInfo)
		{
			ResultVal	= resultVal;
			Information = info;
			AdditionalInfo = additionalInfo;
			SendButton = false;
			assembly = Assembly.GetCallingAssembly();
		}

		public void ToErrorLog()
		{
			// Constructing the window is enough to prepend the entry to the error log. The window
			// itself is never shown and is disposed at once.
			Information info = new Information(this.ResultVal, this.Information, this.AdditionalInfo, false, this.assembly);
			info.Dispose();
		}

		public void Show()
		{
			Information info = new Information(this.ResultVal, this.Information, this.AdditionalInfo, this.SendButton, this.assembly);
			info.Show();
		}

		/// <summary>
		/// Uses only the exception's Message and ToString(), ignoring this object's fields.
		/// </summary>
		public void Show(Exception ex)
		{
			Information info = new Information(ex, this.assembly);
			info.Show();
		}
      
		public void Show(bool sendButton)
		{
			Information info = new Information(this.ResultVal, this.Information, this.AdditionalInfo, sendButton, this.assembly);
			info.Show();
		}

		/// <summary>
		/// These overloads leave this object's fields unchanged and use an empty details string,
		/// which hides the expand button.
		/// </summary>
		public void Show(RESULT resultVal, string info, bool sendButton)
		{
			Information message = new Information(resultVal, info, "", sendButton, this.assembly);
			message.Show();
		}

		public void Show(RESULT resultVal, string info)
		{
			Information message = new Information(resultVal, info, "", false, this.assembly);
			message.Show();
		}

		public void Show(RESULT resultVal, string info, string additionalInfo, bool sendButton)
		{
			Information message = new Information(resultVal, info, additionalInfo, sendButton, this.assembly);
			message.Show();
		}

		public void ShowDialog()
		{
			Information info = new Information(this.ResultVal, this.Information, this.AdditionalInfo, this.SendButton, this.assembly);
			info.ShowDialog();
			info.Dispose();
		}
      
		public void ShowDialog(bool sendButton)
		{
			Information info = new Information(this.ResultVal, this.Information, this.AdditionalInfo, sendButton, this.assembly);
			info.ShowDialog();
			info.Dispose();
		}

		public void ShowDialog(RESULT resultVal, string info, bool sendButton)
		{
			Information message = new Information(resultVal, info, "", sendButton, this.assembly);
			message.ShowDialog();
			message.Dispose();
		}

		public void ShowDialog(RESULT resultVal, string info)
		{
			Information message = new Information(resultVal, info, "", false, this.assembly);
			message.ShowDialog();
			message.Dispose();
		}

		public void ShowDialog(RESULT resultVal, string info, string additionalInfo, bool sendButton)
		{
			Information message = new Information(resultVal, info, additionalInfo,sendButton, this.assembly);
			message.ShowDialog();
			message.Dispose();
		}
	}

	/// <summary>
	/// A message window with a fixed width that toggles between two heights. Every constructor
	/// except the parameterless one prepends an entry to the log file before the window is shown.
	/// </summary>
	public class Information : Office2007Form
	{
		private System.ComponentModel.IContainer components;
		private RichTextBox richTextBoxAdditionalInfo;
		private ToolTip toolTip;
		private TextBox textBoxInformation;
		/// <summary>
		/// ChangeSize switches between these two heights. The details box is visible only at the
		/// larger height.
		/// </summary>
		private const int sizeSmallHeight = 155;
		private const int sizeLargeHeight = 307;
        	private const int sizeWidth = 673;
      		private Assembly m_assembly;
		private StyleManager styleManager;
		private ButtonX btnClose;
		private ButtonX btnSendInfo;
      		private ButtonX btnAdditionalInformation;

		#region errorLogging
		/// <summary>
		/// Builds the log path from the common application data folder and a subfolder named after
		/// the AssemblyTitle of the given calling assembly. The subfolder is created on first use.
		/// </summary>
		private void SetFilePath(Assembly assembly)
		{
			string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			AssemblyTitleAttribute titleAttrib = (AssemblyTitleAttribute) Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
			
			appDataPath += "\\" + titleAttrib.Title;
			if (!Directory.Exists(appDataPath))
				Directory.CreateDirectory(appDataPath);

			filePath = appDataPath + "\\" +  "error.log";
		}
		#endregion

		/// <summary>
		/// Field initializers run before the constructor body, so SetFilePath always overwrites
		/// this empty value.
		/// </summary>
		private string filePath = "";

		public Information()
		{
			SetFilePath(Assembly.GetCallingAssembly());
			
			InitializeComponent();

			btnAdditionalInformation.Visible = false;
		}

		/// <summary>
		/// The send button is always shown here, even though the caller passes no flag. The title
		/// stays "Information".
		/// </summary>
		public Information(Exception ex, Assembly assembly)
		{
			SetFilePath(assembly);
			
			InitializeComponent();

			this.Size = new Size(Information.sizeWidth, Information.sizeSmallHeight);
			this.m_assembly = assembly;

			this.textBoxInformation.Text = ex.Message;
			this.richTextBoxAdditionalInfo.Text = ex.ToString();

            btnSendInfo.Visible = true;
            
            CreateErrorLog();
		}

		/// <summary>
		/// m_assembly is never set here, so CreateErrorLog takes the product name from this
		/// library, while the folder comes from the calling assembly.
		/// </summary>
		public Information(RESULT result, string information, string additionalInfo)
		{
			SetFilePath(Assembly.GetCallingAssembly());
			
			InitializeComponent();

			this.Size = new Size(Information.sizeWidth, Information.sizeSmallHeight);
			this.Text = result.ToString();

			this.textBoxInformation.Text = information;
			// Empty details hide the expand button, so the details box cannot be opened.
			if (additionalInfo == "")
				this.btnAdditionalInformation.Visible = false;
			else
				this.richTextBoxAdditionalInfo.Text = additionalInfo;

			CreateErrorLog();
		}

		public Information(RESULT result, string information, string additionalInfo, bool sendButton, Assembly assembly)
		{
			SetFilePath(assembly);
			
			InitializeComponent();
			this.m_assembly = assembly;

			this.Size = new Size(Information.sizeWidth, Information.sizeSmallHeight);
			this.Text = result.ToString();

			this.textBoxInformation.Text = information;
			if (additionalInfo == "")
				this.btnAdditionalInformation.Visible = false;
			else
				this.richTextBoxAdditionalInfo.Text = additionalInfo;

			// The send button needs both the request flag and non-empty details.
			if ((sendButton == true) && (this.richTextBoxAdditionalInfo.Text != ""))
				this.btnSendInfo.Visible = true;

			CreateErrorLog();
		}

		/// <summary>
		/// Reads the whole existing log, then rewrites the file with the new entry first and the
		/// old text after it, so the newest entry is always at the top.
		/// </summary>
		private void CreateErrorLog()
		{
			// Falls back to this library when no assembly was given.
			Assembly productAssembly = this.m_assembly ?? Assembly.GetExecutingAssembly();
			AssemblyProductAttribute produktAttrib = (AssemblyProductAttribute) Attribute.GetCustomAttribute(productAssembly, typeof(AssemblyProductAttribute));

			try
			{
				string readLog = "";
				if (File.Exists(filePath))
				{
					StreamReader readFile = new StreamReader(filePath);
					readLog = readFile.ReadToEnd();
					readFile.Close();
				}

				// false truncates the file. This is safe only because the old content was read
				// into readLog beforehand.
				using (StreamWriter sw = new StreamWriter(filePath, false))
				{
					sw.Write("----" + produktAttrib.Product + "----" + "\r\n");
					sw.Write(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + "\r\n");
					sw.Write(this.textBoxInformation.Text);
					sw.Write("\r\n----  Additional Information  -----------------\r\n");
					sw.Write(this.richTextBoxAdditionalInfo.Text);
					sw.Write("\r\n----  END  ------------------------------------\r\n\n");
					sw.Write(readLog);
				}
			}
			catch(Exception ex)
			{
				// A failure is written only to the console, and the window still opens without a
				// log entry.
				Console.WriteLine(ex.Message);
			}
		}

		private void btnAdditionalInformation_Click(object sender, EventArgs e)
		{
			ChangeSize();
		}

		/// <summary>
		/// Checks whether the height exceeds the small size rather than toggling a flag. A window
		/// from the parameterless constructor keeps its designer height of at least 273, so its
		/// first click collapses it.
		/// </summary>
		private void ChangeSize()
		{
			if (this.Size.Height > Information.sizeSmallHeight)
			{
				this.Size = new Size(Information.sizeWidth, Information.sizeSmallHeight);
				this.richTextBoxAdditionalInfo.Visible = false;
			}
			else
			{
				this.Size = new Size(Information.sizeWidth, Information.sizeLargeHeight);
				this.richTextBoxAdditionalInfo.Visible = true;
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Sends the complete log, with all past entries, as the mail body. The subject carries the
		/// product name.
		/// </summary>
		private void btnSendInfo_Click(object sender, EventArgs e)
		{
			try
			{
				if (File.Exists(filePath))
				{
					AssemblyProductAttribute produktAttrib = (AssemblyProductAttribute) Attribute.GetCustomAttribute(this.m_assembly, typeof(AssemblyProductAttribute));
                                    
					StreamReader readFile = new StreamReader(filePath);
					string readLog = readFile.ReadToEnd();
					readFile.Close();

					try
					{
						MAPI Outlook = new MAPI();
						string recipient = "support@vendor.example";
						Outlook.AddRecipientTo(recipient);
						Outlook.SendMailDirect("generated by: " + produktAttrib.Product, readLog);
						// These lines run only if SendMailDirect returned without throwing, which
						// makes the extra text a success note.
						this.textBoxInformation.Text += "\r\n";
                                    this.textBoxInformation.Text += "Mail with error log send to Cysavex Identification";
                                    textBoxInformation.Text += " (" + recipient + ") ";
					}
					catch (Win32Exception eWin)
					{
						DevComponents.DotNetBar.MessageBoxEx.Show(eWin.ToString());
					}
					catch (Exception ex)
					{
						DevComponents.DotNetBar.MessageBoxEx.Show(ex.ToString());
					}
				}
				else
				{
					// This warning opens another non-modal window for the same assembly and is
					// itself prepended to the log.
					Information message = new Information(RESULT.WARNING, "No error log available", "", false, this.m_assembly);
					message.Show();
				}
			}
			catch(Exception ex)
			{
				DevComponents.DotNetBar.MessageBoxEx.Show(ex.ToString());
			}
		}

		/// <summary>
		/// Bestede opkuis.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// components owns the tooltip and the style manager. The other controls are freed
			// through the form's base Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		///<summary>
		/// Vereist voor Designer-ondersteuning, bewerk de code niet met behulp van de Code-editor.
		///</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Information));
			this.richTextBoxAdditionalInfo = new System.Windows.Forms.RichTextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.textBoxInformation = new System.Windows.Forms.TextBox();
			this.styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
			this.btnClose = new DevComponents.DotNetBar.ButtonX();
			this.btnSendInfo = new DevComponents.DotNetBar.ButtonX();
			this.btnAdditionalInformation = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// richTextBoxAdditionalInfo
			// 
			this.richTextBoxAdditionalInfo.BackColor = System.Drawing.SystemColors.Window;
			this.richTextBoxAdditionalInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.richTextBoxAdditionalInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.richTextBoxAdditionalInfo.Location = new System.Drawing.Point(0, 127);
			this.richTextBoxAdditionalInfo.Name = "richTextBoxAdditionalInfo";
			this.richTextBoxAdditionalInfo.ReadOnly = true;
			this.richTextBoxAdditionalInfo.Size = new System.Drawing.Size(665, 146);
			this.richTextBoxAdditionalInfo.TabIndex = 3;
			this.richTextBoxAdditionalInfo.Text = "";
			this.richTextBoxAdditionalInfo.Visible = false;
			// 
			// textBoxInformation
			// 
			this.textBoxInformation.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxInformation.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxInformation.Location = new System.Drawing.Point(0, 0);
			this.textBoxInformation.Multiline = true;
			this.textBoxInformation.Name = "textBoxInformation";
			this.textBoxInformation.ReadOnly = true;
			this.textBoxInformation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxInformation.Size = new System.Drawing.Size(665, 80);
			this.textBoxInformation.TabIndex = 5;
			this.textBoxInformation.TabStop = false;
			this.textBoxInformation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// styleManager
			// 
			this.styleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.OfficeXp;
			// 
			// btnClose
			// 
			this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
			this.btnClose.Image = ((System.Drawing.Image) (resources.GetObject("btnClose.Image")));
			this.btnClose.Location = new System.Drawing.Point(621, 89);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(32, 32);
			this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnClose.TabIndex = 6;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnSendInfo
			// 
			this.btnSendInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnSendInfo.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
			this.btnSendInfo.Image = ((System.Drawing.Image) (resources.GetObject("btnSendInfo.Image")));
			this.btnSendInfo.Location = new System.Drawing.Point(12, 89);
			this.btnSendInfo.Name = "btnSendInfo";
			this.btnSendInfo.Size = new System.Drawing.Size(32, 32);
			this.btnSendInfo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnSendInfo.TabIndex = 7;
			this.btnSendInfo.Visible = false;
			this.btnSendInfo.Click += new System.EventHandler(this.btnSendInfo_Click);
			// 
			// btnAdditionalInformation
			// 
			this.btnAdditionalInformation.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnAdditionalInformation.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdditionalInformation.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
			this.btnAdditionalInformation.Image = ((System.Drawing.Image) (resources.GetObject("btnAdditionalInformation.Image")));
			this.btnAdditionalInformation.Location = new System.Drawing.Point(317, 89);
			this.btnAdditionalInformation.Name = "btnAdditionalInformation";
			this.btnAdditionalInformation.Size = new System.Drawing.Size(32, 32);
			this.btnAdditionalInformation.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnAdditionalInformation.TabIndex = 8;
			this.btnAdditionalInformation.Click += new System.EventHandler(this.btnAdditionalInformation_Click);
			// 
			// Information
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(665, 273);
			this.Controls.Add(this.btnAdditionalInformation);
			this.Controls.Add(this.btnSendInfo);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.textBoxInformation);
			this.Controls.Add(this.richTextBoxAdditionalInfo);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.Name = "Information";
			this.Text = "Information";
			this.ResumeLayout(false);
		}
	}
}
