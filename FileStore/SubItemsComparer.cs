/*
 * Two policy entries are equal when their child lists hold the same items in the same order;
 * an entry that is null or has no child list equals only itself. Hashing combines the children's
 * hashes, with 0 for null and the entry's own hash when it has no child list.
 */
using FileStore.Model;
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class SubItemsComparer : IEqualityComparer<FileSharingPolicyModel>
{
    public bool Equals(FileSharingPolicyModel a, FileSharingPolicyModel b)
    {
        if (a?.subItemsJsonArray == null || b?.subItemsJsonArray == null)
            return ReferenceEquals(a, b);
        return a.subItemsJsonArray.Count == b.subItemsJsonArray.Count &&
            a.subItemsJsonArray.SequenceEqual(b.subItemsJsonArray);
    }

    public int GetHashCode(FileSharingPolicyModel a)
    {
        if (a == null)
            return 0;
        if (a.subItemsJsonArray == null)
            return a.GetHashCode();
        int hash = 17;
        foreach (FileSharingPolicyModel item in a.subItemsJsonArray)
            hash = hash * 31 + (item == null ? 0 : item.GetHashCode());
        return hash;
    }
}
