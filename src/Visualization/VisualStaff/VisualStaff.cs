/*
 * Start subscribes to the staff's events and replays BlockAddedHandler for blocks that already
 * exist; every later change ends in UpdateLayout, which places each block at the summed widths of
 * those before it and reports a changed total through OnWidthChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Visualization.VisualStaff
{
    /// <summary>
    /// Shows the staff as one VisualBlock child per block, side by side, following the staff's events.
    /// </summary>
    public class VisualStaff : MonoBehaviour, IWidthGetter, IClearable
    {
        public Staff staff;

        public float Width { get; private set; }

        public event Action OnWidthChanged;

        /// <summary>
        /// BlockAddedHandler appends whatever block number it gets, so index i matches staff block
        /// i only while blocks arrive in increasing order from 0.
        /// </summary>
        private List<VisualBlock> visualBlocks = new List<VisualBlock>();

        private void Start()
        {
            staff.OnBlockAdded += BlockAddedHandler;
            staff.OnNoteSet += NoteChangedHandler;
            staff.OnNoteRemoved += NoteChangedHandler;
            staff.OnChordLengthSet += ChordLengthSetHandler;
            staff.OnBlockExtended += BlockExtendedHandler;
            staff.OnCleared += Clear;

            for (int i = 0; i < staff.blocks.Count; i++)
            {
                BlockAddedHandler(i);
            }
        }

        private void BlockAddedHandler(int block)
        {
            // The RectTransform is requested here because UpdateLayout casts each block's
            // transform to RectTransform, and that cast would throw InvalidCastException on a
            // plain Transform.
            GameObject blockObject = new GameObject("Block " + block, typeof(RectTransform));
            blockObject.transform.SetParent(transform, false);
            VisualBlock visualBlock = blockObject.AddComponent<VisualBlock>();
            visualBlocks.Add(visualBlock);
            visualBlock.Build(staff, block);
            UpdateLayout();
        }

        private void NoteChangedHandler(int block, int position, Note note)
        {
            ChordChanged(block, position);
        }

        private void ChordLengthSetHandler(int block, int position, int length)
        {
            ChordChanged(block, position);
        }

        private void BlockExtendedHandler(int block)
        {
            UpdateLayout();
        }

        private void ChordChanged(int block, int position)
        {
            // visualBlocks is indexed directly, so an event for a block with no view throws
            // ArgumentOutOfRangeException.
            visualBlocks[block].RefreshChord(position);
            UpdateLayout();
        }

        public void Clear()
        {
            // Unity's Destroy takes effect at the end of the frame, but the list is emptied now,
            // so events arriving after Clear find no views.
            foreach (VisualBlock visualBlock in visualBlocks)
            {
                Destroy(visualBlock.gameObject);
            }
            visualBlocks.Clear();
            UpdateLayout();
        }

        private void UpdateLayout()
        {
            // For example, blocks of widths 120, 80 and 100 are placed at x = 0, 120 and 200, each
            // VisualBlock.Height tall, and the total Width becomes 300.
            float x = 0;
            foreach (VisualBlock visualBlock in visualBlocks)
            {
                RectTransform rect = (RectTransform)visualBlock.transform;
                float width = visualBlock.Width;
                rect.anchoredPosition = new Vector2(x, 0);
                rect.sizeDelta = new Vector2(width, VisualBlock.Height);
                x += width;
            }

            // OnWidthChanged fires only when the total differs, so a relayout that keeps the same
            // width stays silent.
            if (x != Width)
            {
                Width = x;
                OnWidthChanged.SafeInvoke();
            }
        }
    }
}
