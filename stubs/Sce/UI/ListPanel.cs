// Stand-in for the console runtime's Sce.PlayStation.HighLevel.UI list panel: rows are built from
// the sections with the item creator, numbered and filled by the item updater, and built again
// whenever the section collection changes. "tap NAME N" selects row N.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sce.PlayStation.HighLevel.UI
{
	public delegate ListPanelItem ListItemCreator();

	public delegate void ListItemUpdater(ListPanelItem item);

	public class ListPanelItem : Panel
	{
		public int Index { get; internal set; }
	}

	public class ListSection
	{
		public ListSection(string title, int itemCount)
		{
			Title = title;
			ItemCount = itemCount;
		}

		public string Title { get; set; }
		public int ItemCount { get; set; }
	}

	public class ListSectionCollection : Collection<ListSection>
	{
		internal event Action Changed;

		protected override void InsertItem(int index, ListSection item)
		{
			base.InsertItem(index, item);
			RaiseChanged();
		}

		protected override void SetItem(int index, ListSection item)
		{
			base.SetItem(index, item);
			RaiseChanged();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			RaiseChanged();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			RaiseChanged();
		}

		void RaiseChanged()
		{
			if (Changed != null) Changed();
		}
	}

	public class ListPanel : Widget
	{
		readonly List<ListPanelItem> rows = new List<ListPanelItem>();
		ListItemCreator creator;
		ListItemUpdater updater;
		ListSectionCollection sections;

		public ScrollBarVisibility ScrollBarVisibility { get; set; }
		public bool ShowSection { get; set; }
		public bool ShowEmptySection { get; set; }

		public event EventHandler<ListPanelItemSelectChangedEventArgs> SelectItemChanged;

		public ListSectionCollection Sections
		{
			get { return sections; }
			set {
				if (sections != null) sections.Changed -= Rebuild;
				sections = value;
				if (sections != null) sections.Changed += Rebuild;
				Rebuild();
			}
		}

		public int AllItemCount
		{
			get { return rows.Count; }
		}

		public void SetListItemCreator(ListItemCreator creator)
		{
			this.creator = creator;
		}

		public void SetListItemUpdater(ListItemUpdater updater)
		{
			this.updater = updater;
		}

		public ListPanelItem GetListItem(int index)
		{
			return rows[index];
		}

		/// <summary>
		/// Every row of every section is built at once, with Index counted across all sections. No
		/// title row is added even when ShowSection is set, whereas the device list panel shows
		/// section titles when ShowSection is true.
		/// </summary>
		void Rebuild()
		{
			foreach (ListPanelItem row in rows) RemoveChild(row);
			rows.Clear();
			if (sections == null || creator == null) return;
			foreach (ListSection section in sections) {
				for (int i = 0; i < section.ItemCount; i++) {
					ListPanelItem row = creator();
					row.Index = rows.Count;
					rows.Add(row);
					AddChildLast(row);
					if (updater != null) updater(row);
				}
			}
		}

		internal void Select(int index)
		{
			if (index < 0 || index >= rows.Count) {
				Console.Error.WriteLine(Name + " has no row " + index);
				return;
			}
			if (SelectItemChanged != null) {
				SelectItemChanged(this, new ListPanelItemSelectChangedEventArgs { Index = index });
			}
		}

		internal override string Describe()
		{
			return " rows=" + rows.Count;
		}
	}
}
