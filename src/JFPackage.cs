using System;
using System.Runtime.InteropServices;


public class JFPackage
{
	
	public struct head
	{
		public uint nPackageSize;            // package size. filled by protocolhandle
		public uint nMessageID;
		public int nSessionID;               //session id ,can be character id ,GM id, Server id
		
	};
	
	public struct MessageToServer
	{
		public uint id;												        //角色ID	
		public string nMessageID;
	
	};
	
	public struct Mesg
	{
		public head m_head;
		public MessageToServer m_MessageToServer;
	};

	/// <summary>
	/// Fields keep declared order with 8-byte packing; when marshaled, the string goes out as an
	/// ANSI character pointer.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 0x0008)]
	public struct WorldPackage
	{
		private string h;
	    public WorldPackage(string _h)
		{
	        this.h = _h;
		}


	}


};
