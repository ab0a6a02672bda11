/*
 * Loads a user control from a named assembly in the application's base directory and hosts it in a
 * shared container form, so a native host can drive it through COM. DevDrvUIContainerCls first
 * calls Load to create the control and cast it to its driver UI interfaces, and then shows the
 * form modally, modelessly or, in the subclass, embedded in a host window. Settings, commands,
 * validation and help are forwarded to the loaded control. They do nothing until Load has
 * succeeded. OnCommand is raised back to COM clients through the IJaltaZaEvents source interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ixlabex.DevDrvIF;
using System.Reflection;

namespace Ixlabex.DevDrvUIContainer
{

    /// <summary>
    /// Wraps a raw window handle so WinForms can take it as the owner of a form.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        private System.IntPtr _hwnd;
        public WindowWrapper(System.IntPtr handle)
        {
            _hwnd = handle;
        }
     
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }

    /// <summary>
    /// Exposes OnCommand to COM clients as an event through IJaltaZaEvents.
    /// </summary>
    [ComSourceInterfaces(typeof(IJaltaZaEvents))]
    public class DevDrvUIContainerCls:IJaltaZa
    {
        /// <summary>
        /// COM event sinks receive this event through IJaltaZaEvents.OnCommand, because the event
        /// and that method share a name.
        /// </summary>
        public event OnCommandEventHandler OnCommand;
        /// <summary>
        /// One form per instance. Every call on this object stores its state in this form.
        /// </summary>
        protected DevDrvUIContainerForm ContainerForm = new DevDrvUIContainerForm();

        public DevDrvUIContainerCls()
        {
        }
        public void FireOnCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
        {
            OnCommand(iCommandID, ref sParam1, ref sParam2, ref sParam3, ref sParam4, out iReturnCode);
        }

        public bool Load(string strAssemblyFile, string strIFaceType)
        {
            bool bReturn=false;
            if (ContainerForm != null)
            {
                ContainerForm.m_strAssemblyFile = strAssemblyFile;
                ContainerForm.m_strIFaceType = strIFaceType;
                
                // These fields are cleared before loading. If the type lookup fails, they stay
                // null, and the forwarding methods then skip the control.
                ContainerForm.m_UserControlType = null;
                ContainerForm.m_UserControl = null;
                ContainerForm.m_DevDrvUI = null;
                ContainerForm.m_DevDrvUIEvents = null;

                string sFullFileName = AppDomain.CurrentDomain.BaseDirectory;
                sFullFileName=sFullFileName.Trim();
                // The base directory gets a trailing backslash if it lacks one, so the assembly
                // name is joined as a file inside it and not glued onto the folder name.
                if (!sFullFileName.EndsWith("\\"))
                {
                    sFullFileName += "\\";
                }
                sFullFileName = sFullFileName + strAssemblyFile;
                
                // Assembly.LoadFrom throws if the file is missing or can't be loaded, so Load
                // returns false only when the type name isn't found.
                Assembly DLLAssembly = Assembly.LoadFrom(sFullFileName);
                ContainerForm.m_UserControlType = DLLAssembly.GetType(strIFaceType);
                if (ContainerForm.m_UserControlType != null)
                {
                    // The type needs a public parameterless constructor and must derive from
                    // UserControl, or this line throws.
                    ContainerForm.m_UserControl = (UserControl)Activator.CreateInstance(ContainerForm.m_UserControlType);
                    if (ContainerForm.m_UserControl != null)
                    {
                        ContainerForm.m_UserControl.CreateControl();
                        // The control must implement both driver UI interfaces, or these casts
                        // throw InvalidCastException.
                        ContainerForm.m_DevDrvUI = (IDevDrvGenericUI)ContainerForm.m_UserControl;
                        ContainerForm.m_DevDrvUIEvents = (IDevDrvGenericUIEvents)ContainerForm.m_UserControl;
                        bReturn = true;
                    }
                }
            }
            return bReturn;
        }
	    /// <summary>
	    /// Blocks until the dialog closes and always returns 1. In modal mode the form is told to
	    /// show its buttons.
	    /// </summary>
	    public int ShowModal(System.IntPtr hParent, string strStyle)
        {
            if (ContainerForm != null)
            {
                WindowWrapper ww = new WindowWrapper(hParent);
                ContainerForm.m_strStyle = strStyle;
                ContainerForm.m_bShowButtons = true;
                ContainerForm.m_pDevDrvUIContainerCls = this;
                ContainerForm.ShowDialog(ww);
            }
            return 1;
        }
	    /// <summary>
	    /// Returns at once with the form's window handle as an int, so the host can track the
	    /// modeless window.
	    /// </summary>
	    public int Show(System.IntPtr hParent, string strStyle)
        {
            if (ContainerForm != null)
            {
                WindowWrapper ww = new WindowWrapper(hParent);
                ContainerForm.m_strStyle = strStyle;
                ContainerForm.m_bShowButtons = false;
                ContainerForm.m_pDevDrvUIContainerCls = this;
                ContainerForm.Show(ww);
            }
            return ContainerForm.Handle.ToInt32();
        }
	    public bool SetXMLSettings(string sXMLSettings)
        {
            if (ContainerForm.m_DevDrvUI != null)
            {
                ContainerForm.m_DevDrvUI.SetXMLSettings(sXMLSettings);
            }
            return true;
        }
	    /// <summary>
	    /// Before a successful Load, this returns false with an empty string. After it, the
	    /// control's own result is returned.
	    /// </summary>
	    public bool GetXMLSettings(out string sXMLSettings)
        {
            sXMLSettings = "";
            if (ContainerForm.m_DevDrvUI != null)
            {
                return ContainerForm.m_DevDrvUI.GetXMLSettings(out sXMLSettings);
            }
            return false;
        }
	    /// <summary>
	    /// Always returns true. The control's outcome comes back only through iReturnCode, which
	    /// stays 0 when nothing is loaded.
	    /// </summary>
	    public bool ExecuteCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode)
        {
            iReturnCode = 0;
            if (ContainerForm.m_DevDrvUI != null)
            {
                ContainerForm.m_DevDrvUI.ExecuteCommand(iCommandID, ref sParam1, ref sParam2, ref sParam3, ref sParam4, out iReturnCode);
            }
            return true;
        }	
	    public bool Close()
        {
            ContainerForm.Close();
            return true;
        }	

    }

    [ComSourceInterfaces(typeof(IJaltaZaEvents))]
    public class DevDrvUIContainerUserControlCls : DevDrvUIContainerCls, IJaltaZaUserControl, IJaltaZa
    {

        /// <summary>
        /// The Win32 SetParent call, used to make the container form a child of a host window.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetParent")]
        public static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// With no border and the host window as its new parent, the form is drawn inside that host
        /// like a control. Reading Handle creates the form's window, which must exist before it can
        /// be re-parented.
        /// </summary>
        public int ShowControl(System.IntPtr hParent, string strStyle)
        {
            if (ContainerForm != null)
            {
                WindowWrapper ww = new WindowWrapper(hParent);
                ContainerForm.m_strStyle = strStyle;
                ContainerForm.m_bShowButtons = false;
                ContainerForm.m_pDevDrvUIContainerCls = this;
                ContainerForm.m_bActAsUserControl = true;

                ContainerForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                SetParent(ContainerForm.Handle, hParent);

                ContainerForm.Show();
            }
            return ContainerForm.Handle.ToInt32();
        }
        /// <summary>
        /// Always returns true, whether or not a control is loaded.
        /// </summary>
        public bool ValidateSettings()
        {
            if (ContainerForm.m_DevDrvUI != null)
            {
                ContainerForm.m_DevDrvUI.ValidateSettings();
            }
            return true;
        }
        public void ShowHelp()
        {
            if (ContainerForm.m_DevDrvUI != null)
            {
                ContainerForm.m_DevDrvUI.ShowHelp();
            }
        } 


    }

    /// <summary>
    /// The methods that DevDrvUIContainerCls offers to COM clients.
    /// </summary>
    public interface IJaltaZa
    {
	    bool Load(string strAssemblyFile, string strIFaceType);
        int ShowModal(System.IntPtr hParent, string strStyle);
        int Show(System.IntPtr hParent, string strStyle);
        bool SetXMLSettings(string sXMLSettings);
        bool GetXMLSettings(out string sXMLSettings);
        bool ExecuteCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iReturnCode);	
        bool Close();	

    }

    public interface IJaltaZaUserControl
    {
        int ShowControl(System.IntPtr hParent, string strStyle);
        bool ValidateSettings();
        void ShowHelp();


    }

    /// <summary>
    /// A dispatch-only interface, so COM clients receive OnCommand by late binding through dispatch
    /// ID 1.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IJaltaZaEvents
    {
        [DispId(1)]
        void OnCommand(int iCommandID, ref string sParam1, ref string sParam2, ref string sParam3, ref string sParam4, out int iRetVal);
    }
}
