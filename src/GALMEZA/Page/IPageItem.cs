using UnityEngine;

namespace GALMEZA.Page
{
    /// <summary>
    /// An item a PageEntry can hold; rootTransform is the object moved into the page's row.
    /// </summary>
    public interface IPageItem
    {
        Transform rootTransform { get; }
    }
}
