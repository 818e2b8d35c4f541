// Stand-in for PolyAndCode's Recyclable Scroll Rect (PolyAndCode.UI): a vertical scroll view that
// asks its data source for the item count and keeps only the cells that fit the view (its own
// RectTransform) at the current verticalNormalizedPosition (1 = top), made from PrototypeCell
// under `content` (a child made on Start when the scene leaves it unset).
// Each cell that comes into view is filled through the data source's SetCell with the cell's
// ICell component. It fills on Start, when DataSource is set afterwards, and when the scroll
// position changes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PolyAndCode.UI
{
    /// <summary>Marks the component of a cell that the data source fills.</summary>
    public interface ICell { }

    public interface IRecyclableScrollRectDataSource
    {
        int GetItemCount();
        void SetCell(ICell cell, int index);
    }

    public class RecyclableScrollRect : ScrollRect
    {
        /// <summary>The cell template; it stays hidden and is copied for each cell shown.</summary>
        public RectTransform PrototypeCell;
        IRecyclableScrollRectDataSource dataSource;
        readonly List<(RectTransform root, int index)> cells = new List<(RectTransform, int)>();
        bool started;
        float shownPosition;

        public IRecyclableScrollRectDataSource DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                if (started) Fill(true);
            }
        }

        void Start()
        {
            if (content == null)
            {
                var go = new GameObject("Content");
                go.transform.SetParent(transform, false);
                content = (RectTransform)go.transform;
            }
            started = true;
            Fill(true);
        }

        void LateUpdate()
        {
            if (started && verticalNormalizedPosition != shownPosition) Fill(false);
        }

        void Fill(bool refillAll)
        {
            shownPosition = verticalNormalizedPosition;
            if (dataSource == null || PrototypeCell == null) return;
            RectTransform parent = content;
            PrototypeCell.gameObject.SetActive(false);
            int count = dataSource.GetItemCount();
            float cellHeight = Math.Max(1f, PrototypeCell.sizeDelta.y), viewHeight = ((RectTransform)transform).rect.height;
            float contentHeight = count * cellHeight;
            float offset = (1 - Mathf.Clamp01(verticalNormalizedPosition)) * Math.Max(0, contentHeight - viewHeight);
            int first = (int)(offset / cellHeight), end = Math.Min(count, Mathf.CeilToInt((offset + viewHeight) / cellHeight));
            parent.sizeDelta = new Vector2(parent.sizeDelta.x, contentHeight);

            var spare = new List<RectTransform>();
            for (int i = cells.Count - 1; i >= 0; i--)
            {
                if (cells[i].root == null) { cells.RemoveAt(i); continue; }
                if (!refillAll && cells[i].index >= first && cells[i].index < end) continue;
                spare.Add(cells[i].root);
                cells.RemoveAt(i);
            }
            for (int index = first; index < end; index++)
            {
                if (cells.Exists(c => c.index == index)) continue;
                RectTransform root;
                if (spare.Count > 0) { root = spare[spare.Count - 1]; spare.RemoveAt(spare.Count - 1); }
                else root = (RectTransform)Instantiate(PrototypeCell.gameObject, parent).transform;
                root.gameObject.SetActive(true);
                root.localPosition = new Vector3(0, offset - index * cellHeight, 0);
                cells.Add((root, index));
                dataSource.SetCell(root.GetComponent<ICell>(), index);
            }
            foreach (RectTransform root in spare) root.gameObject.SetActive(false);
            cells.AddRange(spare.ConvertAll(r => (r, -1)));
        }
    }
}
