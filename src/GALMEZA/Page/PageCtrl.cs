/*
 * Lays queued items out across pages of fixed-size rows and keeps a row of page bullets in step
 * with them. AddItem creates a page from the prefab only when no page is open, fills it until
 * PageEntry reports it full, then closes it so the next item opens another page. Finalized must be
 * called after the last AddItem so a partly filled page is padded with blank slots. Picker
 * selections move the highlighted bullet, and RemoveAllItems resets pages, bullets and counters
 * together.
 */
using UnityEngine;  
using UnityEngine.UI;  
using System.Linq;  
using Unity.Linq;  
using Picker;  
  
namespace GALMEZA.Page  
{  
    public class PageCtrl : MonoBehaviour  
    {  
        [SerializeField] Transform _rootOfPages;  
        [SerializeField] PageEntry _prefebPage;  
        [SerializeField] PageNumberCtrl _pageNumberCtrl;  
        [SerializeField] PickerScrollRect _pickerScrollRect;  
        [SerializeField] int maxItemPerPage = 4;  
        [SerializeField] int maxItemPerRow = 2;  
        PageEntry _activePage;  
        /// <summary>
        /// Number of pages made since the last reset; each new page takes this as its index, so
        /// page indices run 0, 1, 2 in creation order.
        /// </summary>
        int _pageCount;  
  
        public void Start()  
        {  
            _pickerScrollRect.onSelectItem.AddListener(OnSelectItem);  
        }  
  
        public void RemoveAllItems()  
        {  
            _pageNumberCtrl.RemoveAllEntries();  
            // Only clones are destroyed, which matches both instantiated pages and the
            // "page-N(Clone)" name given below, so hand-placed children of the root survive.
            _rootOfPages.gameObject.Descendants()  
                .Where(x => x.name.Contains("(Clone)"))  
                .Destroy(immediate: false);  
            _activePage = null;  
            _pageCount = 0;  
        }  
  
        public void AddItem(IPageItem item)  
        {  
            //reset entry page  
            if (_activePage == null)  
            {  
                //make new entry  
                PageEntry e = Instantiate(_prefebPage);  
                e.gameObject.transform.SetParent(_rootOfPages);  
  
                // How many items fit depends on PageEntry's own row count times maxItemPerRow;
                // maxItemPerPage is only stored. For example, 2 rows of 2 hold 4 items, so 5 items
                // give page 0 full and page 1 holding one item.
                e.Init(_pageCount, maxItemPerPage, maxItemPerRow);  
                e.gameObject.SetActive(true);  
                // Set after Init and ending in "(Clone)" so RemoveAllItems will match this page.
                e.name = "page-" + _pageCount + "(Clone)";  
                (e.transform as RectTransform).sizeDelta = (_prefebPage.transform as RectTransform).sizeDelta;  
  
                _activePage = e;  
                _pageCount++;  
  
                //for control page bullet  
                _pageNumberCtrl.AddPage();  
                // Every new page resets the highlight to the first bullet.
                _pageNumberCtrl.SetActiveIndex(0);  
            }  
  
            _activePage.AddEntry(item);  
            if (_activePage.IsFull)  
            {  
                // Clearing the reference makes the next AddItem open a fresh page.
                _activePage = null;  
            }  
        }  
  
        public void Finalized()  

        {  
            // No open page means the last page filled exactly and needs no padding.
            if(_activePage != null)  
                _activePage.FillAllSlot();  
        }  
  
        private void OnSelectItem(GameObject obj)  
        { 
            // The picker reports any selected GameObject; only ones carrying a PageEntry move the
            // bullet highlight.
            var entry = obj.GetComponent<PageEntry>();  
            if (entry == null)  
                return;  
  
            _pageNumberCtrl.SetActiveIndex(entry.pageIndex);  
        }  
    }  
}  
