/*
 * Two policy entries are equal when their child lists have the same count and Equals holds for the
 * lists; hashing uses the entry's own hash, with 0 for null.
 */
using FileStore.Model;
using System;
using System.Collections.Generic;

public sealed class SubItemsComparer : IEqualityComparer<FileSharingPolicyModel>
{
    public bool Equals(FileSharingPolicyModel a, FileSharingPolicyModel b)
    {
        return a.subItemsJsonArray.Count == b.subItemsJsonArray.Count &&
            a.subItemsJsonArray.Equals(b.subItemsJsonArray);
    }

    public int GetHashCode(FileSharingPolicyModel a)
    {
        if (a == null)
            return 0;
        return a.GetHashCode();
    }
}
