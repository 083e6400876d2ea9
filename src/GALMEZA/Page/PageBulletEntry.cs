using UnityEngine;

namespace GALMEZA.Page
{
    /// <summary>
    /// One page bullet; the on mark shows for the active page and the off mark for the others.
    /// </summary>
    public class PageBulletEntry : MonoBehaviour
    {
        [SerializeField] GameObject _on;
        [SerializeField] GameObject _off;

        public void SetStatus(bool isActive)
        {
            _on.SetActive(isActive);
            _off.SetActive(!isActive);
        }
    }
}
