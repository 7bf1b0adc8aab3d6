/*
 * Treats two view groups as equal when their names are equal, so that regrouping, which creates
 * new group objects, keeps existing records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Infragistics.Windows.DataPresenter
{
    internal class CollectionViewGroupComparer : IEqualityComparer<object>
    {
        internal static CollectionViewGroupComparer Instance = new CollectionViewGroupComparer();
        bool IEqualityComparer<object>.Equals(object x, object y)
        {
            var cvg1 = x as CollectionViewGroup;

            var cvg2 = y as CollectionViewGroup;

            // Objects that are not groups compare by their own equality; two nulls compare as equal.
            if (cvg1 == null)
                return cvg2 == null && Object.Equals(x, y);

            if (cvg2 == null)
                return false;

            // Two CollectionViewGroups are considered 'the same' if they only differ by their actual
            // group record objects. In other words, we assume that group records with the same group
            // name are, in fact, the same.
            return Object.Equals(cvg1.Name, cvg2.Name);
        }

        int IEqualityComparer<object>.GetHashCode(object obj)
        {
            CollectionViewGroup cvg = obj as CollectionViewGroup;

            if (cvg != null)
            {
                // The hash matches Equals: named groups hash by name and unnamed groups share 1,
                // so groups "A" and "A" that are distinct instances collide as required.
                if (cvg.Name != null)
                    return cvg.Name.GetHashCode();

                return 1;
            }

            if (obj == null)
                return 0;

            return obj.GetHashCode();
        }
    }
}
