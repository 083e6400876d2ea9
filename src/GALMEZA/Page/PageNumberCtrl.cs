/*
 * Keeps one bullet per page, in creation order, so a bullet's list index equals its page index.
 * SetActiveIndex turns on only the bullet at that index and turns all others off.
 */
using System.Collections.Generic;    
using System.Linq;    
using UnityEngine;    
using Unity.Linq;  
using System;  
  
namespace GALMEZA.Page  
{  
    public class PageNumberCtrl : MonoBehaviour  
    {  
        [SerializeField] PageBulletEntry _prefebBullet;  
        [SerializeField] Transform _rootBullets;  
  
        List<PageBulletEntry> _bulletEntry = new List<PageBulletEntry>();  
  
        public void AddPage()  
        {  
            PageBulletEntry bullet = Instantiate(_prefebBullet);  
            bullet.gameObject.transform.SetParent(_rootBullets);  
            bullet.gameObject.SetActive(true);  
            _bulletEntry.Add(bullet);  
        }  
  
        public void RemoveAllEntries()  
        {  
            _rootBullets.gameObject.Descendants()  
              .Where(x => x.name.Contains("Clone"))  
              .Destroy(immediate: false);  
            // Clearing the list keeps the indices aligned with pages added after a reset.
            _bulletEntry.Clear();  
        }  
  
        public void SetActiveIndex(int index)  
        {  
            for (int i = 0; i < _bulletEntry.Count; i++)  
            {  
                // An index outside the list leaves every bullet off.
                _bulletEntry[i].SetStatus(i == index);  
            }  
        }  
    }  
}  
