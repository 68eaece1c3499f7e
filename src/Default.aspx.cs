/*
 * Handles a button click by connecting to an RFID device at the address in the DeviceIP app
 * setting, reading its system information block, and showing seven of its bytes as hex in a text
 * box. RFID.CFNetApi declares P/Invoke entry points into the native CFNetApi.dll. Only open,
 * system info and close are called here, in that order. Close takes no arguments, so this code
 * holds no handle to the connection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Runtime.InteropServices;
using System.Net.Sockets;

namespace WebApplication1
{
    public partial class _Default : Page
    {
        /// <summary>
        /// Nothing happens on load; all device work runs in the click handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // The native call gets no length, so this 64-byte size is the only bound the page sets
            // on what it fills in.
            Byte[] pValue = new Byte[64];
            String strBuffer;
            
            // A connection is opened on every click and closed once the information is read.
            if(RFID.CFNetApi.CFNet_OpenDevice(System.Web.Configuration.WebConfigurationManager.AppSettings["DeviceIP"],60000))
            {

                // The device address byte is passed as 255; on success pValue holds the system
                // information.
                if (RFID.CFNetApi.CFNet_GetDeviceSystemInfo(255,pValue))
                {
                    strBuffer = "SN:";
                    // Appends pValue[2] through pValue[8] as two uppercase hex digits each, so
                    // seven bytes give 14 characters; for example bytes 0x0A and 0xFF add "0AFF".
                    for (int j = 0; j < 7 ; j++)
                    {
                        strBuffer += string.Format("{0:X2}", pValue[2+j]);
                    }
                    strBuffer += " ";
                    // The result is "SN:" plus the 14 hex characters and a trailing space,
                    // replacing any earlier text.
                    TextBox1.Text = strBuffer;               
                }
                // Close runs whether or not the info read succeeded; on a failed read the text box
                // keeps its previous value.
                RFID.CFNetApi.CFNet_CloseDevice();
            }
            else
            {
                // Set only when opening the device fails.
                TextBox1.Text = "Failed";
            }
            
        }
    }
}
namespace RFID
{
    /// <summary>
    /// Every entry point is static extern; all return bool for success except CFNet_SetCallback,
    /// which returns int.
    /// </summary>
    public class CFNetApi
    {
        /*********************************************************/
        /***********************API FUNCTION**********************/
        /*********************************************************/
        #region API

        /// <summary>
        /// Open RFID device 打开RFID设备 
        /// </summary>
        /// <param name="pucIPAddress">IPv4,e.g:192.168.0.250</param>
        /// <param name="iPort">port e.g: 60000</param>
        /// <returns>
        /// true--Success
        /// false--failed</returns>
        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_OpenDevice(string pucIPAddress, UInt16 iPort);

        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_CloseDevice();
        
        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_GetDeviceSystemInfo(Byte bDevAdr,Byte[] pucSystemInfo);

        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_ReadDeviceOneParam(Byte bDevAdr,Byte pucDevParamAddr, Byte[] pValue);
        
        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_SetDeviceOneParam(Byte bDevAdr,Byte pucDevParamAddr, Byte bValue);

        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_StopRead(Byte bDevAdr);

        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_StartRead(Byte bDevAdr);

        [DllImport("CFNetApi.dll")]
        internal extern static int CFNet_SetCallback(CallbackDelegate pfAddr);
        /// <summary>
        /// This attribute applies to the delegate below despite the blank line. A delegate handed
        /// to native code must stay referenced for as long as the library may call it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]

        public delegate void CallbackDelegate(int msg, int param1, IntPtr param2, int param3, IntPtr param4);
        
        /// <summary>
        /// Native code fills pBuffer and returns the total length and the card count through the
        /// out parameters.
        /// </summary>
        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_InventoryG2(Byte bDevAdr, Byte[] pBuffer, out UInt16 Totallen, out UInt16 CardNum);

        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_WriteEPCG2(Byte bDevAdr, Byte[] Password, Byte[] WriteEPC, Byte WriteEPClen);

        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_ReadCardG2(Byte bDevAdr, Byte[] Password, Byte Mem, Byte WordPtr, Byte ReadEPClen, Byte[] Data);

        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_WriteCardG2(Byte bDevAdr, Byte[] Password, Byte Mem, Byte WordPtr, Byte Writelen, Byte[] Writedata);
        /*-------------------relay------------------*/
        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_RelayOn(Byte bDevAdr);
        [DllImport("CFNetApi.dll")]
        public extern static bool CFNet_RelayOff(Byte bDevAdr);

        #endregion
    }
}
