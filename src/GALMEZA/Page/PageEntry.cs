/*
 * Holds one page's items in a fixed grid, where each row is a child transform of the page. A row
 * counts as full when its child count equals the per-row maximum. New items go into the first row
 * that still has room, and blank transparent images can top up every row. Because fullness is
 * counted from children, anything parented to a row, including the blank padding, takes up a slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Unity.Linq;

namespace GALMEZA.Page
{
    public class PageEntry : MonoBehaviour
    {
        int _pageIndex;
        [SerializeField] int rowCount;
        
        /// <summary>
        /// Only items that were actually placed are added here; AddEntry on a full page adds
        /// nothing.
        /// </summary>
        List<IPageItem> _listItems = new List<IPageItem>(); //håndterer Page entry
        
        Row[] _rows;

        public int itemPerPage { get; private set; } 

        public int pageIndex
        {
            get { return _pageIndex; }
        }

        public void Init(int pageIndex, int itemPerPage, int itemPerRow)
        {
            this._pageIndex = pageIndex;
            this.itemPerPage = itemPerPage;

            // Rows are built only on the first Init, so a later Init updates the index and
            // itemPerPage but keeps the original row layout and per-row size.
            if (_rows == null)
            {
                _rows = new Row[rowCount];
                for (int i = 0; i < rowCount; i++)
                {
                    var r = new Row(itemPerRow);
                    // Row i is bound to the page's i-th child, so the prefab needs at least
                    // rowCount children laid out as rows.
                    r.entryParent = this.transform.GetChild(i);
                    _rows[i] = r;
                }
            }
        }

        public bool IsFull
        {
            get
            {
                // The page is full only when every row is full; with zero rows the loop never runs
                // and the page counts as full.
                foreach (var row in _rows)
                {
                    if (!row.IsFull)
                        return false;
                }

                return true;
            }
        }

        public void FillAllSlot()
        {
            foreach (var row in _rows)
            {
                // Each blank GameObject parented to the row raises its child count by one until it
                // equals the row maximum.
                while (!row.IsFull)
                {
                    var g = new GameObject();
                    var image = g.AddComponent<Image>();
                    // Fully transparent, so the padding keeps the grid's spacing without showing
                    // anything.
                    image.color = Color.white.WithAlpha(0);
                    g.transform.SetParent(row.entryParent);
                }
            }
        }

        /// <summary>
        /// Clears every row and the item list.
        /// </summary>
        public void RemoveAllEntries()
        {
            foreach(var row in _rows)
            {
                row.RemoveAllEntries();
            }

            _listItems.Clear();
        }

        public void AddEntry(IPageItem e)
        {
            if (IsFull)
                return;

            _listItems.Add(e);

            for (int i = 0; i < _rows.Length; i++)
            {
                var row = _rows[i];
                if (row.IsFull) 
                    continue;

                // Reparenting into the first row with room fills rows top to bottom; scale and
                // position are reset so the item sits at the row's origin.
                e.rootTransform.SetParent(row.entryParent);
                e.rootTransform.localScale = Vector3.one;
                e.rootTransform.localPosition = Vector3.zero;
                return;
            }
        }

        private class Row
        {
            //contain item evenly between columns
            public Transform entryParent;
            public readonly int kMaxItem;

            public Row(int itemPerRow)
            {
                kMaxItem = itemPerRow;
            }

            public bool IsFull
            {
                get
                {
                    return entryParent.childCount == kMaxItem;
                }
            }

            public void RemoveAllEntries()
            {
                // Destruction is deferred to the end of the frame, so the row's childCount, and
                // with it IsFull, still counts the old children until then.
                entryParent.gameObject.Descendants().Destroy(immediate:false);
            }
        }
    }
}
