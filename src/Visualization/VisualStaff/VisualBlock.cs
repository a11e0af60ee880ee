using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Visualization.VisualStaff
{
    /// <summary>
    /// Shows one block of a staff: an object per chord, placed by its start and sized by its length.
    /// VisualStaff keeps it up to date; a copy made with Instantiate keeps its chords as they were.
    /// </summary>
    public class VisualBlock : MonoBehaviour
    {
        public const float PositionWidth = 20f;
        public const float Height = 100f;

        public Staff staff;
        public int block;

        private Dictionary<int, GameObject> chords = new Dictionary<int, GameObject>();

        private Block Block => staff.blocks[block];

        /// <summary>
        /// Runs to the end of the measure holding the block's last position.
        /// </summary>
        public float Width => (Block.GetMeasureInfoForPosition(Block.GetLastPosition()).lastPosition + 1) * PositionWidth;

        public float GetMeasureX(int measure) => Block.GetMeasureInfo(measure).firstPosition * PositionWidth;

        public void Build(Staff staff, int block)
        {
            this.staff = staff;
            this.block = block;
            foreach (BlockChord chord in Block.GetChords())
            {
                RefreshChord(chord.start);
            }
        }

        /// <summary>
        /// Destroys the chord's object at that position, if any, and makes it anew when the chord
        /// still exists.
        /// </summary>
        public void RefreshChord(int position)
        {
            if (chords.TryGetValue(position, out GameObject old))
            {
                // Inactive at once, so scene searches in this frame find only the new object.
                old.SetActive(false);
                Destroy(old);
                chords.Remove(position);
            }

            BlockChord chord = Block.GetChordAt(position);
            if (chord != null)
            {
                chords[position] = CreateChord(chord);
            }
        }

        private GameObject CreateChord(BlockChord chord)
        {
            string notes = string.Join(" ", chord.notes.OrderBy(note => note.ToInt12()));
            GameObject chordObject = CreateRect(chord.start + ": " + notes, transform, chord.start * PositionWidth, chord.length * PositionWidth);
            chordObject.AddComponent<Button>().onClick.AddListener(() => FindObjectOfType<SelectionManager>().NotifySelection(chordObject));

            GameObject notesObject = CreateRect("Notes", chordObject.transform, 0, chord.length * PositionWidth);
            VisualChordNoteMetadata metadata = notesObject.AddComponent<VisualChordNoteMetadata>();
            metadata.staff = staff;
            metadata.block = block;
            metadata.position = chord.start;
            return chordObject;
        }

        private static GameObject CreateRect(string name, Transform parent, float x, float width)
        {
            GameObject created = new GameObject(name, typeof(RectTransform));
            created.transform.SetParent(parent, false);
            RectTransform rect = (RectTransform)created.transform;
            rect.anchoredPosition = new Vector2(x, 0);
            rect.sizeDelta = new Vector2(width, Height);
            return created;
        }
    }
}
