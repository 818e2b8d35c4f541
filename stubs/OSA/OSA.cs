// Stand-in for Optimized ScrollView Adapter (Com.TheFallenGames.OSA…): a recycling list/grid
// adapter. It keeps an item count, works out which items fall inside the viewport at the current
// scroll position (items are laid out in lines of the prototype's size, one per line for a list,
// several for a grid), creates views holders for them through CreateViewsHolder, reuses holders
// that scroll out, and lets the derived adapter fill each new or recycled holder
// (UpdateViewsHolder / UpdateCellViewsHolder). The scroll position follows Parameters.Scrollbar
// (1 = top). Content, Viewport and Scrollbar that the scene leaves unset are made on Awake:
// Viewport is the adapter's own RectTransform, Content and Scrollbar are child objects.
using System;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.Core;
using frame8.Logic.Misc.Visual.UI.MonoBehaviours;
using UnityEngine;
using UnityEngine.UI;

namespace Com.TheFallenGames.OSA.Core
{
    [Serializable]
    public class BaseParams
    {
        public RectTransform Content;
        public RectTransform Viewport;
        public Scrollbar Scrollbar;
        public float ContentSpacing;
        /// <summary>The object whose size every item has.</summary>
        internal virtual RectTransform Prototype => null;
    }

    public interface IOSA
    {
        int GetItemsCount();
        void ResetItems(int itemsCount, bool freezeEndEdge = false);
        void InsertItems(int index, int itemsCount, bool freezeEndEdge = false);
        void RemoveItems(int index, int itemsCount, bool freezeEndEdge = false);
    }

    public abstract class BaseItemViewsHolder
    {
        public RectTransform root;
        public int ItemIndex;

        /// <summary>Finds the views under `root`; derived holders look up their components here.</summary>
        public virtual void CollectViews() { }

        /// <summary>Makes `root` from a copy of the prefab (a blank object without one) under `parent`.</summary>
        public void Init(RectTransform rootPrefab, RectTransform parent, int itemIndex, bool activateRootGameObject = true, bool callCollectViews = true)
        {
            GameObject go = rootPrefab != null ? UnityEngine.Object.Instantiate(rootPrefab.gameObject, parent) : new GameObject("Item");
            if (rootPrefab == null) go.transform.SetParent(parent, false);
            root = (RectTransform)go.transform;
            ItemIndex = itemIndex;
            if (activateRootGameObject) go.SetActive(true);
            if (callCollectViews) CollectViews();
        }
    }

    public abstract class OSA<TParams, TItemViewsHolder> : MonoBehaviour, IOSA
        where TParams : BaseParams, new()
        where TItemViewsHolder : BaseItemViewsHolder
    {
        [SerializeField] protected TParams _Params = new TParams();
        readonly List<TItemViewsHolder> visible = new List<TItemViewsHolder>();
        readonly List<TItemViewsHolder> recycled = new List<TItemViewsHolder>();
        int itemsCount;
        float normalizedPosition = 1f;

        public TParams Parameters => _Params;
        public bool IsInitialized { get; private set; }

        protected virtual void Awake()
        {
            if (_Params.Viewport == null) _Params.Viewport = (RectTransform)transform;
            if (_Params.Content == null) _Params.Content = Child("Content");
            if (_Params.Scrollbar == null)
            {
                _Params.Scrollbar = Child("Scrollbar").gameObject.AddComponent<Scrollbar>();
                _Params.Scrollbar.gameObject.AddComponent<ScrollbarFixer8>();
            }
        }

        RectTransform Child(string childName)
        {
            var go = new GameObject(childName);
            go.transform.SetParent(transform, false);
            return (RectTransform)go.transform;
        }

        /// <summary>Readies the adapter and shows the items counted so far.</summary>
        protected virtual void Start()
        {
            IsInitialized = true;
            _Params.Scrollbar?.onValueChanged.AddListener(SetNormalizedPosition);
            Refresh(true);
        }

        protected abstract TItemViewsHolder CreateViewsHolder(int itemIndex);
        protected abstract void UpdateViewsHolder(TItemViewsHolder newOrRecycled);
        protected virtual int ItemsPerLine => 1;

        public int GetItemsCount() => itemsCount;

        /// <summary>The count changed: every visible holder is filled again. (No edge is held in place here.)</summary>
        public virtual void ResetItems(int itemsCount, bool freezeEndEdge = false)
        {
            this.itemsCount = Math.Max(0, itemsCount);
            Refresh(true);
        }

        public virtual void InsertItems(int index, int itemsCount, bool freezeEndEdge = false) => ResetItems(this.itemsCount + itemsCount);
        public virtual void RemoveItems(int index, int itemsCount, bool freezeEndEdge = false) => ResetItems(this.itemsCount - itemsCount);

        /// <summary>Scrolls to a position between 0 (bottom) and 1 (top).</summary>
        public void SetNormalizedPosition(float position)
        {
            position = Mathf.Clamp01(position);
            if (position == normalizedPosition) return;
            normalizedPosition = position;
            Refresh(false);
        }

        /// <summary>The prototype's size; without one, the size a blank object has.</summary>
        protected Vector2 ItemSize => _Params.Prototype != null ? _Params.Prototype.sizeDelta : new Vector2(100, 100);

        void Refresh(bool rebindAll)
        {
            if (!IsInitialized) return;
            int perLine = Math.Max(1, ItemsPerLine);
            Vector2 size = ItemSize;
            float lineHeight = Math.Max(1f, size.y + _Params.ContentSpacing);
            int lines = (itemsCount + perLine - 1) / perLine;
            float contentHeight = lines * lineHeight, viewHeight = _Params.Viewport.rect.height;
            float offset = (1 - normalizedPosition) * Math.Max(0, contentHeight - viewHeight);
            int first = (int)(offset / lineHeight) * perLine;
            int end = Math.Min(itemsCount, Mathf.CeilToInt((offset + viewHeight) / lineHeight) * perLine);
            _Params.Content.sizeDelta = new Vector2(_Params.Content.sizeDelta.x, contentHeight);
            _Params.Content.anchoredPosition = new Vector2(_Params.Content.anchoredPosition.x, offset);

            foreach (TItemViewsHolder vh in visible.ToArray())
            {
                if (!rebindAll && vh.ItemIndex >= first && vh.ItemIndex < end) continue;
                visible.Remove(vh);
                recycled.Add(vh);
            }
            for (int i = first; i < end; i++)
            {
                if (visible.Exists(v => v.ItemIndex == i)) continue;
                TItemViewsHolder vh;
                if (recycled.Count > 0)
                {
                    vh = recycled[recycled.Count - 1];
                    recycled.RemoveAt(recycled.Count - 1);
                    vh.ItemIndex = i;
                }
                else vh = CreateViewsHolder(i);
                vh.root.gameObject.SetActive(true);
                vh.root.localPosition = new Vector3(i % perLine * size.x, -(i / perLine) * lineHeight, 0);
                visible.Add(vh);
                UpdateViewsHolder(vh);
            }
            foreach (TItemViewsHolder vh in recycled) vh.root.gameObject.SetActive(false);
            if (_Params.Scrollbar != null) _Params.Scrollbar.value = normalizedPosition;
        }
    }
}

namespace Com.TheFallenGames.OSA.CustomParams
{
    [Serializable]
    public class BaseParamsWithPrefab : BaseParams
    {
        public RectTransform ItemPrefab;
        internal override RectTransform Prototype => ItemPrefab;
    }
}

namespace Com.TheFallenGames.OSA.DataHelpers
{
    /// <summary>A list of models kept in step with its adapter's item count.</summary>
    public class SimpleDataHelper<T>
    {
        readonly IOSA adapter;
        public SimpleDataHelper(IOSA adapter) { this.adapter = adapter; }

        public List<T> List { get; } = new List<T>();
        public int Count => List.Count;
        public T this[int index] => List[index];

        /// <summary>Tells the adapter that List was changed directly.</summary>
        public void NotifyListChangedExternally(bool freezeEndEdge = false) => adapter.ResetItems(List.Count, freezeEndEdge);

        public void ResetItems(IList<T> items, bool freezeEndEdge = false)
        {
            List.Clear();
            List.AddRange(items);
            adapter.ResetItems(List.Count, freezeEndEdge);
        }

        public void InsertItems(int index, IList<T> items, bool freezeEndEdge = false)
        {
            List.InsertRange(index, items);
            adapter.InsertItems(index, items.Count, freezeEndEdge);
        }

        public void InsertItemsAtEnd(IList<T> items, bool freezeEndEdge = false) => InsertItems(List.Count, items, freezeEndEdge);

        public void RemoveItems(int index, int count, bool freezeEndEdge = false)
        {
            List.RemoveRange(index, count);
            adapter.RemoveItems(index, count, freezeEndEdge);
        }
    }
}

namespace Com.TheFallenGames.OSA.CustomAdapters.GridView
{
    /// <summary>CellsPerLine 0 fits as many cells across the viewport as its width holds.</summary>
    [Serializable]
    public class GridParams : BaseParams
    {
        public RectTransform CellPrefab;
        public int CellsPerLine;
        internal override RectTransform Prototype => CellPrefab;
    }

    /// <summary>One cell of a grid; `views` is the cell's root, where its components are.</summary>
    public class CellViewsHolder : BaseItemViewsHolder
    {
        public RectTransform views;

        public override void CollectViews()
        {
            base.CollectViews();
            views = root;
        }
    }

    /// <summary>A grid of cells made from Parameters.CellPrefab; the derived adapter fills each cell.</summary>
    public abstract class GridAdapter<TParams, TCellVH> : OSA<TParams, TCellVH>
        where TParams : GridParams, new()
        where TCellVH : CellViewsHolder, new()
    {
        protected override int ItemsPerLine => _Params.CellsPerLine > 0
            ? _Params.CellsPerLine
            : Math.Max(1, (int)(_Params.Viewport.rect.width / Math.Max(1f, ItemSize.x)));

        protected sealed override TCellVH CreateViewsHolder(int itemIndex)
        {
            var vh = new TCellVH();
            vh.Init(_Params.CellPrefab, _Params.Content, itemIndex, true, true);
            return vh;
        }

        protected sealed override void UpdateViewsHolder(TCellVH newOrRecycled) => UpdateCellViewsHolder(newOrRecycled);

        protected abstract void UpdateCellViewsHolder(TCellVH viewsHolder);
    }
}
