/*
 * Holds an integer X and Y pair with no other logic.
 */
namespace Core.Models;

public class LocationModel
{
	public int X { get; set; }

	public int Y { get; set; }
}
