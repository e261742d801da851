using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;

namespace FSControlsLib
{
	public class TextBoxWithHistory : System.Windows.Forms.TextBox
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Shared by every instance; the constructor makes each box's AutoCompleteCustomSource this
		/// same collection, so text kept by one box is offered in all of them.
		/// </summary>
		static AutoCompleteStringCollection globalHistory = new AutoCompleteStringCollection();

		// IAutoComplete2 Interface
		[ComImportAttribute()]
		[GuidAttribute("EAC04BC0-3791-11D2-BB95-0060977B464C")]
		[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IAutoComplete2
		{
			/// <summary>
			/// PreserveSig returns the HRESULT as an int instead of throwing.
			/// </summary>
			[PreserveSig]
			int Init(
				IntPtr hwndEdit,
				[param: MarshalAs(UnmanagedType.IUnknown)] object punkACL, 
				[param : MarshalAs(UnmanagedType.LPWStr)] 
				String pwszRegKeyPath,
				[param : MarshalAs(UnmanagedType.LPWStr)] 
				String pwszQuickComplete);


			[PreserveSig]
			int Enable(int fEnable);

			[PreserveSig]
			int SetOptions(uint dwFlag);

			[PreserveSig]
			int GetOptions(out uint pdwFlag);
		}



		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TextBoxWithHistory
			// 
			this.Leave += new System.EventHandler(this.TextBoxWithHistory_Leave);
			this.ResumeLayout(false);

		}

		public TextBoxWithHistory()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Set properties
			AutoCompleteCustomSource = globalHistory;
			AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			// Both the drop-down list and inline completion are drawn from the shared custom
			// source.
			AutoCompleteSource = AutoCompleteSource.CustomSource;
		}
		~TextBoxWithHistory()
		{
			// Save the values of this text box to the global history. This runs on the finalizer
			// thread, so the history is locked as Leave locks it on the UI thread.
			lock (globalHistory)
			{
				foreach (String str in AutoCompleteCustomSource)
				{
					int nIndex = globalHistory.IndexOf(str);
					if (nIndex == -1)
					{
						globalHistory.Add(str);
					}
				}
			}
		}
		private void TextBoxWithHistory_Leave(object sender, System.EventArgs e)
			// When the text box leaves focus, add the current text to the history
		{
			// IndexOf compares exact strings, so one value is stored once, but values differing
			// only in case are both kept.
			lock (globalHistory)
			{
				int nIndex = this.AutoCompleteCustomSource.IndexOf(this.Text);
				if (nIndex == -1)
				{
					this.AutoCompleteCustomSource.Add(this.Text);
				}
			}
		}
		protected override void OnHandleCreated(EventArgs e)
			// Start the Auto-complete content process
		{
			// Base first, so the handle passed to Init exists.
			base.OnHandleCreated(e);
			// Ignore if we are in design mode, and where there is no COM (Mono off Windows)
			if (!DesignMode && Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				IAutoComplete2 pAC = null;

				// The enumerator given to Init wraps the live collection, not a copy, so entries
				// added later on Leave are visible to it.
				try
				{
					// Create the IAutoComplete COM object
					Type AutoCompleteType = 
						Type.GetTypeFromCLSID(new Guid("{00BB2763-6A77-11D0-A535-00C04FD7D062}"));

					pAC = Activator.CreateInstance(AutoCompleteType) as IAutoComplete2;

					// Initialize the IAutoComplete COM object
					pAC.Init(Handle, new FSEnumStringCollection(AutoCompleteCustomSource), "", "");
					// Set the options for the IAutoComplete COM object
					// Auto Append + Auto Suggest
					pAC.SetOptions(0x23);
				}
				finally
				{
					if (pAC != null)
					{
						// Runs even if creation or Init throws.
						System.Runtime.InteropServices.Marshal.ReleaseComObject(pAC);
					}
				}
			}
		}
	}
}
