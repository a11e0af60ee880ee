using System.Collections.Generic;
using UnityEngine;

namespace Visualization.VisualStaff
{
    /// <summary>
    /// Holds the block copies being exported and scrolls them measure by measure.
    /// </summary>
    public class VisualStaffExportNavigator : MonoBehaviour
    {
        private List<VisualBlock> currentBlocks = new List<VisualBlock>();

        /// <summary>
        /// Takes the copies under this object, destroying the ones it held before.
        /// </summary>
        public void SetCurrentBlocks(List<VisualBlock> blocks)
        {
            foreach (VisualBlock block in currentBlocks)
            {
                Destroy(block.gameObject);
            }
            currentBlocks = blocks;
            foreach (VisualBlock block in currentBlocks)
            {
                block.transform.SetParent(transform, false);
            }
        }

        /// <summary>
        /// Write-only. Moves the copies left so that this measure comes first.
        /// </summary>
        public int Measure
        {
            set
            {
                foreach (VisualBlock block in currentBlocks)
                {
                    RectTransform rect = (RectTransform)block.transform;
                    rect.anchoredPosition = new Vector2(-block.GetMeasureX(value), rect.anchoredPosition.y);
                }
            }
        }
    }
}
