using System;
using System.Collections;
using System.Windows.Forms;

namespace SOLTAVEL.dataprocess
{
    /// <summary>
    /// 按一列排序访客列表：两边都是数字时按数值，否则按文字；顺序取列表的Sorting
    /// </summary>
    internal class ListSortClass : IComparer
    {
        private int column;

        public ListSortClass(int column)
        {
            this.column = column;
        }

        public int Compare(object x, object y)
        {
            ListViewItem a = (ListViewItem)x;
            ListViewItem b = (ListViewItem)y;
            string ta = column < a.SubItems.Count ? a.SubItems[column].Text : "";
            string tb = column < b.SubItems.Count ? b.SubItems[column].Text : "";
            double na, nb;
            int result;
            if (double.TryParse(ta, out na) && double.TryParse(tb, out nb))
                result = na.CompareTo(nb);
            else
                result = string.Compare(ta, tb, StringComparison.CurrentCulture);
            return a.ListView != null && a.ListView.Sorting == SortOrder.Descending ? -result : result;
        }
    }
}
