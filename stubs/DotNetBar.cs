// Stand-in for the DevComponents DotNetBar controls, which no package registry serves: only the members that Information calls, each handing on to its Windows Forms base.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	public enum eStyle { OfficeXp }

	public enum eButtonColor { Blue }

	public enum eDotNetBarStyle { StyleManagerControlled }

	public class StyleManager : Component
	{
		private eStyle m_managerStyle;

		public StyleManager(IContainer container)
		{
			container.Add(this);
		}

		public eStyle ManagerStyle
		{
			set
			{
				m_managerStyle = value;
			}
			get
			{
				return m_managerStyle;
			}
		}
	}

	public class ButtonX : Button
	{
		private eButtonColor m_colorTable;
		private eDotNetBarStyle m_style;

		public eButtonColor ColorTable
		{
			set
			{
				m_colorTable = value;
			}
			get
			{
				return m_colorTable;
			}
		}

		public eDotNetBarStyle Style
		{
			set
			{
				m_style = value;
			}
			get
			{
				return m_style;
			}
		}
	}

	public class MessageBoxEx
	{
		public static DialogResult Show(string text)
		{
			return MessageBox.Show(text);
		}
	}
}

namespace DevComponents.DotNetBar.Controls
{
	public class Office2007Form : Form
	{
	}
}
