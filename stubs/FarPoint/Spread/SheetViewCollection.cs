// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread): the sheets of
// a spread control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace FarPoint.Win.Spread
{
    public partial class SheetViewCollection : IEnumerable<SheetView>, IList
    {
        private readonly List<SheetView> list = new List<SheetView>();
        private readonly FpSpread owner;
        internal SheetViewCollection(FpSpread owner) { this.owner = owner; }

        public event CollectionChangeEventHandler Changed;

        public int Count
        {
            get { return list.Count; }
            set
            {
                while (list.Count > value) RemoveAt(list.Count - 1);
                while (list.Count < value) Add(new SheetView("Sheet" + (list.Count + 1)));
            }
        }
        public SheetView this[int index] { get { return list[index]; } set { Detach(list[index]); list[index] = value; Attach(value); OnChanged(CollectionChangeAction.Refresh, value); } }
        public SheetView this[string name]
        {
            get { foreach (SheetView s in list) if (s.SheetName == name) return s; return null; }
        }

        public int Add(SheetView sheet) { list.Add(sheet); Attach(sheet); OnChanged(CollectionChangeAction.Add, sheet); return list.Count - 1; }
        public void AddRange(SheetView[] sheets) { foreach (SheetView s in sheets) Add(s); }
        public void Insert(int index, SheetView sheet) { list.Insert(index, sheet); Attach(sheet); OnChanged(CollectionChangeAction.Add, sheet); }
        public void Remove(SheetView sheet) { if (list.Remove(sheet)) { Detach(sheet); OnChanged(CollectionChangeAction.Remove, sheet); } }
        public void RemoveAt(int index) { Remove(list[index]); }
        public void Clear()
        {
            foreach (SheetView s in list) Detach(s);
            list.Clear();
            OnChanged(CollectionChangeAction.Refresh, null);
        }
        public bool Contains(SheetView sheet) { return list.Contains(sheet); }
        public int IndexOf(SheetView sheet) { return list.IndexOf(sheet); }
        public SheetView[] ToArray() { return list.ToArray(); }

        private void Attach(SheetView s) { s.Parent = owner; s.Invalidated += owner.SheetInvalidated; }
        private void Detach(SheetView s) { if (s.Parent == owner) s.Parent = null; s.Invalidated -= owner.SheetInvalidated; }
        private void OnChanged(CollectionChangeAction action, SheetView sheet)
        {
            owner.SheetsChanged();
            if (Changed != null) Changed(this, new CollectionChangeEventArgs(action, sheet));
        }

        public IEnumerator<SheetView> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }

        object IList.this[int index] { get { return list[index]; } set { this[index] = (SheetView)value; } }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        int IList.Add(object value) { return Add((SheetView)value); }
        bool IList.Contains(object value) { return list.Contains(value as SheetView); }
        int IList.IndexOf(object value) { return list.IndexOf(value as SheetView); }
        void IList.Insert(int index, object value) { Insert(index, (SheetView)value); }
        void IList.Remove(object value) { Remove((SheetView)value); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return list; } }
    }
}
