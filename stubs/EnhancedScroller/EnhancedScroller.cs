// Stand-in for EnhancedUI's EnhancedScroller: a list that asks its delegate for cells, stacks them top-down in its container and recycles them on reload.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        internal EnhancedScrollerCellView prefab;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        /// <summary>Where cells go; the scroller's own transform when not set.</summary>
        public Transform container;
        public IEnhancedScrollerDelegate Delegate { get; set; }

        readonly List<EnhancedScrollerCellView> activeCells = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> recycledCells = new List<EnhancedScrollerCellView>();

        Transform Container { get { return container != null ? container : transform; } }

        /// <summary>Recycles the shown cells, then lays out every cell the delegate gives, moved up by scrollerOffset.</summary>
        public void ReloadData(float scrollerOffset = 0)
        {
            foreach (EnhancedScrollerCellView cell in activeCells)
            {
                cell.gameObject.SetActive(false);
                recycledCells.Add(cell);
            }
            activeCells.Clear();
            if (Delegate == null) return;
            int count = Delegate.GetNumberOfCells(this);
            float[] sizes = new float[count];
            for (int i = 0; i < count; i++)
                sizes[i] = Delegate.GetCellViewSize(this, i);
            float top = 0;
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                cell.transform.SetParent(Container, false);
                cell.transform.localPosition = new Vector3(0, scrollerOffset - top, 0);
                RectTransform rect = cell.transform as RectTransform;
                if (rect != null) rect.sizeDelta = new Vector2(rect.sizeDelta.x, sizes[i]);
                cell.gameObject.SetActive(true);
                activeCells.Add(cell);
                top += sizes[i];
            }
        }

        /// <summary>Reuses a recycled cell made from this prefab, or makes a new one in the container.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = recycledCells.Find(c => c != null && c.prefab == cellPrefab);
            if (cell != null)
            {
                recycledCells.Remove(cell);
                return cell;
            }
            cell = (EnhancedScrollerCellView)Instantiate(cellPrefab, Container);
            cell.prefab = cellPrefab;
            return cell;
        }
    }
}
