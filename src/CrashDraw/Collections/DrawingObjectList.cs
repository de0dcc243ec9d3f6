namespace CrashDraw.Collections;

using Core.Drawing;
using CrashDraw.DrawingObjects;
using Core.Patterns;

/// <summary>
/// Encapsulates a collection of IDrawingObject objects
/// as a single IDrawingObject.
/// </summary>
public class DrawingObjectList : ChangedEventBase
{
	/// <summary>
	/// Initialize default instance. (Same as default constructor.)
	/// </summary>
	public DrawingObjectList() { }

	/// <summary>
	/// Copy constructor.
	/// </summary>
	public DrawingObjectList(DrawingObjectList source)
	{
		// Each object is duplicated, so the copy does not share objects with the source.
		source.EnumAll(o =>
		{
			Objects.Add(o.Duplicate());
			return true;
		});
	}

	/// <summary>
	/// Add a new object to the list.
	/// </summary>
	/// <param name="o">The object to add.</param>
	/// <returns>Returns true if object was added; otherwise returns false (if it already existed).</returns>
	public bool Add(DrawingObject o) => Insert(o, Count);

	/// <summary>
	/// Add a list of objects.
	/// </summary>
	public bool Add(DrawingObjectList list)
	{
		bool result = false;

		SuspendChangeWhile(() =>
		{
			// Reading here clears AddAtLocation. Otherwise Insert would move every object to the
			// same point, and the group would lose its relative layout.
			Location? addAt = AddAtLocation;

			if (addAt != null)
			{
				Rectangle bounds = list.Bounds;
				// The offset moves the group's top-left corner to addAt. For example, addAt
				// (100,50) with bounds at (20,10) gives an offset of (80,40).
				Location offset = new(addAt.X - bounds.Left, addAt.Y - bounds.Top);

				// Adjust the list coordinates relative to the new point.
				list.EnumAll(o =>
				{
					o.Location = o.Location.Offset(offset);
					o.AdjustLocation();

					return true;
				});
			} // if ()

			list.EnumAll(o =>
			{
				// Sorting is skipped for each insert and done once after the whole group is in.
				if (Insert(o, Count, updateRenderOrder: false))
					result = true;

				return true;
			});

			// Assigning true while the flag is already set re-sorts the list.
			if (result && SortByRenderOrder)
				SortByRenderOrder = true; // Force re-ordering.
		});

		return result;
	} // Add()

	/// <summary>
	/// If set to a point, the next added object is forced to that point.
	/// This is reset upon the next add (though it may be added many times).
	/// </summary>
	public Location? AddAtLocation
	{
		// Reading this property clears it, so each read consumes the pending location.
		get
		{
			var rval = _addAtLocation;
			_addAtLocation = null;

			return rval;
		} // AddAtLocation get
		set => _addAtLocation = value;
	}
	private Location? _addAtLocation;

	/// <summary>
	/// Do a complete collection of all registered objects, repeatedly
	/// enumerating and asking each one for the overall bounding box.
	/// </summary>
	public Rectangle Bounds
	{
		get
		{
			Rectangle result = Rectangle.Empty;

			EnumAll(o =>
			{
				o.UseImage(image =>
				{
					Rectangle area = new Rectangle(o.Location.ToPoint(), image.Size);

					// The first area seeds the result. A union with the empty rectangle would
					// stretch the bounds to the origin. With no objects, the result is
					// Rectangle.Empty.
					if (result.IsEmpty)
					{
						result = area;

						return;
					} // if ()

					result = Rectangle.Union(area, result);
				});

				return true;
			});

			return result;
		} // getBounds
	} // Bounds

	/// <summary>
	/// Clear all objects from the list.
	/// </summary>
	/// <returns>True if any objects were removed; otherwise false.</returns>
	public bool Clear()
	{
		bool result = false;
		AddAtLocation = null; // Reset so later added objects aren't inappropriately migrated.

		SuspendChangeWhile(() =>
		{
			// Each pass removes the head until the list is empty. Each removal runs inside
			// SuspendChangeWhile.
			while (HasData)
			{
				Remove(Objects[0]);
				result = true;
			}
		});

		return result;
	} // Clear()

	/// <summary>
	/// Check if an object exists within the list.
	/// </summary>
	/// <param name="o">The object to look for.</param>
	/// <returns>True if the object exists in the list; otherwise false.</returns>
	public bool Contains(DrawingObject o) => Objects.Contains(o);

	/// <summary>
	/// Check if the passed object is the *only* object in the list.
	/// </summary>
	/// <param name="o">The object that must also be the only object in the list.</param>
	/// <returns>True if the object is the only one in the list; otherwise false.</returns>
	public bool ContainsOnly(DrawingObject o) => Count == 1 && Objects[0] == o;

	/// <summary>
	/// Return the count of objects in the list.
	/// </summary>
	public uint Count => (uint)Objects.Count;

	/// <summary>
	/// Enumerate through all the objects in the list.
	/// </summary>
	/// <param name="callback">
	/// The function to callback to during iteration.
	/// Iteration stops if the function returns false.
	/// </param>
	/// <returns>True if the iteration was allowed to reach the end, otherwise returns false.</returns>
	public bool EnumAll(Func<DrawingObject, bool> callback)
	{
		// An empty list returns false, the same result as an iteration that was stopped.
		bool result = HasData;

		if (result)
			foreach (var o in Objects)
			{
				result = callback.Invoke(o);

				if (!result)
					break;
			}

		return result;
	} // EnumAll()

	/// <summary>
	/// Lookup the object at the given position.
	/// </summary>
	/// <param name="location">The position at which to look for an object.</param>
	/// <returns>If an object was found it is returned; otherwise null.</returns>
	public DrawingObject? Find(Location location)
	{
		DrawingObject? result = null;

		Point lPoint = location.ToPoint();
		EnumAll(o =>
		{
			// The callback always returns true, so the last object containing the point is the one
			// returned.
			if (new Rectangle(o.Location.ToPoint(), o.Size).Contains(lPoint))
				result = o;

			return true;
		});

		return result;
	} // Find()

	/// <summary>
	/// Lookup the object with the given name.
	/// </summary>
	/// <param name="name">The name of the object to find.</param>
	/// <returns>The found object if one was found with the given name.</returns>
	public DrawingObject? Find(string name)
	{
		DrawingObject? result = null;

		EnumAll(o =>
		{
			if (String.Equals(name, o.Name, StringComparison.OrdinalIgnoreCase))
				result = o;

			// The name match ignores case, and iteration stops at the first match.
			return (result == null);
		});

		return result;
	} // Find()

	/// <summary>
	/// Return the first object of the list. If there are not objects, null is returned.
	/// </summary>
	public DrawingObject? GetFirstObject() => HasData ? Objects[0] : null;

	public bool HasData => Count != 0;

	/// <summary>
	/// Insert a new object with the given index. If the index equals or exceeds
	/// the bounds of the array, it is put in at the end.
	/// </summary>
	/// <param name="o">The new object to be placed into the list.</param>
	/// <param name="index">The desired index (zero-based in the array) in the range [0, Count].</param>
	/// <returns>True if the new object was added; otherwise false (if it already existed in the list).</returns>
	public bool Insert(DrawingObject o, uint index = 0) => Insert(o, index, updateRenderOrder: true);

	private bool Insert(DrawingObject o, uint index, bool updateRenderOrder)
	{
		// An object already in the list is rejected, so it is never added twice.
		bool result = NotContains(o);

		if (result)
		{
			// A pending AddAtLocation is consumed by the first object that is actually inserted.
			Location? locationToSet = AddAtLocation;

			if (locationToSet != null)
			{
				o.Location = locationToSet;
				o.AdjustLocation();
			}

			// The index is clamped to the end. For example, with Count 3, index 10 inserts at 3.
			Objects.Insert((int)Math.Min(index, Count), o);

			if (updateRenderOrder && SortByRenderOrder)
				SortByRenderOrder = true; // Force re-ordering.

			FireChanged();
		}

		return result;
	} // Insert()

	/// <summary>
	/// Check if the given object does not exists within the list.
	/// </summary>
	/// <param name="o">The object to look for.</param>
	/// <returns>True if the object does *not* exist in the list; otherwise false.</returns>
	public bool NotContains(DrawingObject o) => !Contains(o);

	/// <summary>
	/// Remove an object from the list.
	/// </summary>
	/// <param name="o">The object to remove.</param>
	/// <returns>True if the object was removed; otherwise false (if it didn't exist).</returns>
	public bool Remove(DrawingObject o)
	{
		bool removed = Objects.Remove(o);

		if (removed)
			FireChanged();

		return removed;
	} // Remove()

	/// <summary>
	/// Remove a set of objects from the list.
	/// </summary>
	public bool Remove(DrawingObjectList list)
	{
		bool result = false;

		SuspendChangeWhile(() =>
		{
			list.EnumAll(o =>
			{
				if (Remove(o))
					result = true;

				return true;
			});
		});

		return result;
	} // Remove()

	/// <summary>
	/// Removes all objects except the one passed.
	/// </summary>
	public void RemoveOthers(DrawingObject o)
	{
		SuspendChangeWhile(() =>
		{
			Clear();
			// Clear has reset AddAtLocation, so o keeps its own location. o is added even if it
			// was not in the list before.
			Add(o);
		});
	} // RemoveOthers()

	/// <summary>
	/// Replace an object with another.
	/// </summary>
	/// <param name="existingObject">The object to be removed.</param>
	/// <param name="newObject">The object to be added in place of the other.</param>
	/// <returns>True if objects were replaced; otherwise false.</returns>
	public bool Replace(DrawingObject existingObject, DrawingObject newObject)
	{
		bool result = false;
		int index = Objects.IndexOf(existingObject);

		if (index != -1)
			SuspendChangeWhile(() =>
			{
				// The new object takes the old object's location. It is inserted at the old index,
				// ahead of the existing object, which is then removed, so it takes over that slot.
				AddAtLocation = existingObject.Location;

				if (result = Insert(newObject, (uint)index))
				{
					Remove(existingObject);
				}
				// Cleared also when the insert failed, so no later object takes the location.
				AddAtLocation = null;
			});

		return result;
	} // Replace()

	/// <summary>
	/// Get/Set the flag indicating whether objects are sorted by their render orders.
	/// </summary>
	public bool SortByRenderOrder
	{
		get => _sortByRenderOrder;
		set
		{
			// This is a stable split: roads first, then everything else, with relative order kept
			// in each group. Setting false only clears the flag and leaves the order as it is.
			if (value)
			{
				List<DrawingObject> objects = new();
				List<DrawingObject> nonRoads = new();

				// 1st pass through collection adds roads and divies up nonroads...
				EnumAll(o =>
				{
					if (o is Road)
						objects.Add(o);
					else
						nonRoads.Add(o);

					return true;
				});

				// 2nd pass orders nonroads onto end of roads...
				objects.AddRange(nonRoads);

				Objects = objects;
			} // if ()

			_sortByRenderOrder = value;
		} // SortByRenderOrder set
	} // SortByRenderOrder
	private bool _sortByRenderOrder;

	/// <summary>
	/// Return the list of objects as an array.
	/// </summary>
	/// <returns>The array of elements.</returns>
	public DrawingObject[] ToArray() => Objects.ToArray();

	#region Fields
	private List<DrawingObject> Objects { get; set; } = new();
	#endregion
} // DrawingObjectList
