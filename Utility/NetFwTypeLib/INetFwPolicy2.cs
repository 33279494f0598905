/*
 * Declares the COM firewall policy interface: callers get the rule collection from it and read or
 * write the default outbound action for each firewall profile.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace NetFwTypeLib
{
    [ComImport]
  	[Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [TypeIdentifier]
    public interface INetFwPolicy2
    {
        void _VtblGap1_11();

        [DispId(7)]
        INetFwRules Rules
        {
        	[return: MarshalAs(UnmanagedType.Interface)]
          [MethodImpl(MethodImplOptions.InternalCall)]
          [DispId(7)]
          get;
        }

        void _VtblGap2_6();

        /// <summary>
        /// In C# this is used as policy[profile], e.g. policy[NET_FW_PROFILE2_PUBLIC] =
        /// NET_FW_ACTION_BLOCK changes only the Public profile.
        /// </summary>
        [DispId(13)]
        [IndexerName("DefaultOutboundAction")]
    	    NET_FW_ACTION_ this[[In] NET_FW_PROFILE_TYPE2_ profileType]
        {
          [MethodImpl(MethodImplOptions.InternalCall)]
          [DispId(13)]
          get;
          [param: In]
          [MethodImpl(MethodImplOptions.InternalCall)]
          [DispId(13)]
          set;
        }
    }
}
