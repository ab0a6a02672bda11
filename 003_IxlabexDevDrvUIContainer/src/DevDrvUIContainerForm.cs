using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using Ixlabex.DevDrvIF ;


namespace Ixlabex.DevDrvUIContainer
{
	public class DevDrvUIContainerForm : System.Windows.Forms.Form
	{

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		// Member variables declaration:
		public System.Windows.Forms.UserControl	m_UserControl;
		public System.Type m_UserControlType;
		public IDevDrvGenericUI	m_DevDrvUI;
		public IDevDrvGenericUIEvents m_DevDrvUIEvents ;

		public string m_strAssemblyFile;
		public string m_strIFaceType;
		public string m_strStyle;
		public string m_strXMLSettings;
		public bool	m_bShowButtons;
		public bool m_bActAsUserControl;
		public DevDrvUIContainerCls m_pDevDrvUIContainerCls;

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(39, 348);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(229, 348);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(431, 348);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 2;
			this.btnHelp.Text = "Help";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// DevDrvUIContainerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(550, 389);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DevDrvUIContainerForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "DevDrvUIContainerForm";
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DevDrvUIContainerForm_MouseUp);
			this.LocationChanged += new System.EventHandler(this.DevDrvUIContainerForm_LocationChanged);
			this.Load += new System.EventHandler(this.DevDrvUIContainerForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		protected override CreateParams CreateParams
		{
			get
			{

				CreateParams cp = base.CreateParams;
				
				// Clip children and siblings so that painting the form does not draw over the
				// hosted settings panel.
				cp.Style |= 0x02000000;//WS_CLIPCHILDREN
				cp.Style |= 0x04000000;//WS_CLIPSIBLINGS
				
				return cp;

			}
		
		}

		public DevDrvUIContainerForm()
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// The defaults give a bordered dialog with OK, Cancel and Help. Callers change these
			// before the form loads.
			m_bShowButtons		= true;
			m_bActAsUserControl	= false;

		}


		private void DevDrvUIContainerForm_Load(object sender, System.EventArgs e)
		{

			LoadControl(m_strAssemblyFile, m_strIFaceType);

		}

		
		/// <summary>
		/// m_UserControlType and m_UserControl must both be set before this runs. A missing one
		/// only shows a message box and leaves the form empty.
		/// </summary>
		public bool LoadControl(string strAssemblyFile, string strIFaceType)
		{
			bool	bReturnValue = false;

			if ( m_UserControlType != null )
			{
				if (m_UserControl != null)
				{  
					//Examine user control style											
					string[] astrTypes, astrTuples;
				
					// Style is a '|' separated list of KEY=VALUE pairs. Unknown keys and pairs
					// without '=' are skipped, and a later pair overrides an earlier one. A null
					// style throws. An empty style changes nothing.
					astrTypes = m_strStyle.Split('|');
					foreach (string strTuple in astrTypes)
					{
						//Decompose Tuple
						astrTuples = strTuple.Split('=');
						if (astrTuples.Length < 2) continue;
							//Form title
						if ("TITLE"==astrTuples[0]) this.Text = astrTuples[1];
						
						// The style is applied before sizing, so a border removed here is already
						// left out of the border sizes measured below.
						if ("FORM_BORDER_STYLE"==astrTuples[0])
						{
							if ("NONE"==astrTuples[1]) FormBorderStyle = FormBorderStyle.None;
						}
							//OK Button
						if ("OK_BUTTON"==astrTuples[0])
						{
							if ("DISABLE"==astrTuples[1])	btnOK.Enabled = false;
							if ("HIDE"==astrTuples[1])		btnOK.Hide();
						}
						
							//Cancel Button
						if ("CANCEL_BUTTON"==astrTuples[0])
						{
							if ("DISABLE"==astrTuples[1])	btnCancel.Enabled = false;
							if ("HIDE"==astrTuples[1])		btnCancel.Hide();
						}
							//Help Button
						if ("HELP_BUTTON"==astrTuples[0])
						{
							if ("DISABLE"==astrTuples[1])	btnHelp.Enabled = false;
							if ("HIDE"==astrTuples[1])		btnHelp.Hide();
						}

						//OK Button Text
						if ("OK_BUTTON_TEXT"==astrTuples[0])
						{
							btnOK.Text=astrTuples[1];
						}

						//Cancel Button Text
						if ("CANCEL_BUTTON_TEXT"==astrTuples[0])
						{
							btnCancel.Text = astrTuples[1];
						}

						//Help Button Text
						if ("HELP_BUTTON_TEXT"==astrTuples[0])
						{
							btnHelp.Text =  astrTuples[1];
						}

						//OK Button, Cancel Button and the Help Button Width
						if ("BUTTON_WIDTH"==astrTuples[0])
						{
							// A non-numeric width or height makes Convert.ToInt32 throw, so the
							// panel is never added.
							btnOK.Width		= Convert.ToInt32(astrTuples[1]);
							btnCancel.Width = Convert.ToInt32(astrTuples[1]);
							btnHelp.Width	= Convert.ToInt32(astrTuples[1]);
						}

						//OK Button, Cancel Button and the Help Button Height
						if ("BUTTON_HEIGHT"==astrTuples[0])
						{
							btnOK.Height = Convert.ToInt32(astrTuples[1]);
							btnCancel.Height = Convert.ToInt32(astrTuples[1]);
							btnHelp.Height = Convert.ToInt32(astrTuples[1]);
						}
					}


					//Adjust form size and layout
					if (true==m_bActAsUserControl)
					{
						//This UI window acts like a classical user control.
						// so, no borders, no caption, nothing more.
						//  This is the interface intended for embedded UIs.
						Left	= 0;
						Top		= 0;
						// Embedded mode: the form takes the panel's exact size with no margins,
						// and its buttons are not repositioned.
						m_UserControl.Top = 0;
						m_UserControl.Left = 0;
						Height	= m_UserControl.Height;
						Width	= m_UserControl.Width;
						SetStyle(ControlStyles.FixedHeight, true);
						SetStyle(ControlStyles.FixedWidth, true);

						SetDesktopLocation(0,0);
					}
					else
					{
						//If the management dialog acts like a dialog we need some additional space for the dialog borders
						int iWidthBorder = this.Width - this.ClientSize.Width;
						int iHeightBorder = this.Height - this.ClientSize.Height;

						// Adjust width
						Width = m_UserControl.Width + 10 + iWidthBorder;

						//If needed, show the Dialog Buttons
						if (true == m_bShowButtons)
						{
							//In case we have buttons,
							// fit its height to the insterted control
							Height = m_UserControl.Height + btnOK.Height + iHeightBorder + 15;

							//If size yields to not showing all the buttons
							// fit the controls width to the buttons
							if (this.Width < (btnOK.Width + btnCancel.Width + btnHelp.Width + 60 + iWidthBorder))
							{
								// Keep all three buttons visible. With 75 pixel buttons the client
								// area is at least 75*3 + 60 = 285 pixels wide.
								this.Width = btnOK.Width + btnCancel.Width + btnHelp.Width + 60 + iWidthBorder;
							}
						}
						else
						{
							//In case we have no buttons,
							// fit its height to the inserted control
							Height = m_UserControl.Height + iHeightBorder + 10;
						}
						
						// Setup the location of the control linked to 'this' form, inside of it
						m_UserControl.Left = ((this.ClientSize.Width - m_UserControl.Width)/2);
						// The width was set to panel width + 10, so centring leaves 5 pixels on
						// each side. When the buttons forced a wider form, the gap is larger.
						m_UserControl.Top = ClientRectangle.Top + 5;
						
						SetStyle(ControlStyles.FixedHeight, true);
						SetStyle(ControlStyles.FixedWidth, true);
					}

					//Add control within the container
					this.Controls.Add(m_UserControl);
			
					// Buttons are placed only after the form size is final, because their
					// positions come from ClientSize. With a 300 pixel panel and 23 pixel buttons,
					// the client height is 338 and the button tops are at 305.
					if (true==m_bShowButtons)
					{
						//Adjust the dialog button vertical offset related to the lower border
						btnOK.Top = ClientSize.Height - btnOK.Height - 10;
						btnCancel.Top = ClientSize.Height - btnCancel.Height - 10;
						btnHelp.Top = ClientSize.Height - btnHelp.Height - 10;

						//Adjust the dialog button offset related to the left border
						//Place the buttons in the center of the dialog
						btnOK.Left = 20;
						btnCancel.Left = (ClientSize.Width/2) - (btnCancel.Width/2);
						btnHelp.Left = ClientSize.Width - btnHelp.Width - 20;
					}
					else
					{
						//Hide all the buttons
						btnOK.Hide();
						btnCancel.Hide();
						btnHelp.Hide();
						//and the box control
						ControlBox = false;
					}

					this.Refresh();

					//Setup the connection to the user interface class
					m_DevDrvUIEvents.OnCommand +=new OnCommandEventHandler(this.UserControl_OnCommand);
					bReturnValue = true;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("No User Control to show");
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("No User Control Style!");
			}
			
			return bReturnValue;
		}

		/*-----------------------------------------------------------------------------*/
		private static bool SetUserControlEventHandler(System.Windows.Forms.Form   IFClass,
			object   usrControl,
			Type typControl,
			string  strEventName,
			string strMethodHandlerName,
			ref string strErrMessage)
		{

			// The handler is bound by name through reflection, so strMethodHandlerName must match
			// a method on IFClass whose signature fits the event's delegate type.
			bool bOk = false;
		
			if ( usrControl != null && typControl != null ) 
			{
				try
				{                                        
					// event handler declaration to control
					System.Reflection.EventInfo deLet = typControl.GetEvent(strEventName);

					if ( deLet  != null)
					{
						// We must create a delegate of the event handler type
						System.Delegate dele = Delegate.CreateDelegate(deLet.EventHandlerType,
							IFClass,
							strMethodHandlerName);

						// add event handler to control
						deLet.AddEventHandler(usrControl, dele);
					
						bOk = true;

					}
				
				}
				catch(System.Exception e)
				{

					// An exception replaces the message collected so far. The failing event name
					// is then appended after it.
					strErrMessage = e.Message;
					
				}
			}

			if ( bOk == false ) strErrMessage += strEventName + ":";

			return bOk;

		}

	   
		/*-----------------------------------------------------------------------------*/

		private void UserControl_OnCommand(int iCommandID, ref string sParam1, ref string sParam2,
			ref string sParam3, ref string sParam4, out int iRetVal)
		{
			//Command sent by the user interface.

			m_pDevDrvUIContainerCls.FireOnCommand(iCommandID,
				ref sParam1, ref sParam2, ref sParam3, ref sParam4, out iRetVal);
			

		}

	     
		/*-----------------------------------------------------------------------*/
		private bool SetupEvents()
		{
		
			// Throws instead of returning false, so the return value is only ever true.
			bool bOk = true;

			string strErrMessage = "Failed to Setup Event(s):";

			//Setup the connection to the user interface class
			if (!SetUserControlEventHandler(this, m_UserControl, m_UserControlType,
				"OnCommand" , "UserControl_OnCommand", ref strErrMessage))
			{
				bOk = false;

			}
			    

		    
			if ( bOk == false )
			{
				throw(new System.Exception (strErrMessage));
			}

			return bOk;
		}
       
		/*-------------------------------------------------------------------*/
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//Execute tests over user interface settings
			if (null!=m_DevDrvUI)
			{
				// If validation fails, the dialog stays open and m_strXMLSettings keeps its
				// previous value.
				if (m_DevDrvUI.ValidateSettings())
				{
					//If tests are passed, return XML Settings to the Container's parent 
					m_DevDrvUI.GetXMLSettings(out m_strXMLSettings);
					Close();
				}
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel leaves m_strXMLSettings untouched.
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			m_DevDrvUI.ShowHelp();
		}

		private void DevDrvUIContainerForm_LocationChanged(object sender, System.EventArgs e)
		{
			//Notify repository changed to update the Context Switcher the container belongs to
			int iRetVal;
			string strParam1;
			strParam1 = this.Text;
			string strParam2VACANT="", strParam3VACANT="", strParam4VACANT="";
			// The title goes in the first parameter. The other three are empty strings, and
			// iRetVal is ignored. This needs m_pDevDrvUIContainerCls to be set, because the event
			// can fire as soon as the form moves.
			m_pDevDrvUIContainerCls.FireOnCommand(10001, ref strParam1, ref strParam2VACANT,
				ref strParam3VACANT, ref strParam4VACANT, out iRetVal);

		}

		private void DevDrvUIContainerForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//Notify repositoruy changed to update the Context Switcher the container belongs to
			int iRetVal;
			string strParam1;
			strParam1 = this.Text;
			string strParam2VACANT="", strParam3VACANT="", strParam4VACANT="";
			// Sends the same command as a location change, so releasing the mouse also notifies
			// the container.
			m_pDevDrvUIContainerCls.FireOnCommand(10001, ref strParam1, ref strParam2VACANT,
				ref strParam3VACANT, ref strParam4VACANT, out iRetVal);

		}

	}
}
