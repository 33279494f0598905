/*
 * Firewall profiles as single-bit values, so they combine with OR: DOMAIN | PUBLIC is 5.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace NetFwTypeLib
{
    [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_PROFILE_TYPE2_")]
    public enum NET_FW_PROFILE_TYPE2_
    {
        NET_FW_PROFILE2_DOMAIN = 1,
        NET_FW_PROFILE2_PRIVATE = 2,
        NET_FW_PROFILE2_PUBLIC = 4,
        /// <summary>
        /// 2147483647 is int.MaxValue, with every bit set, so it covers all profiles.
        /// </summary>
        NET_FW_PROFILE2_ALL = 2147483647
    }
}
