/*
 * A ground vector pairing a course angle with a speed, both fixed at construction.
 */
namespace Torrimex.Navsuite.Geo
{
  public class Vector
  {
    private Angle _Course;
    private Speed _Speed;

    public Vector(Angle course, Speed speed)
      { _Course = course; _Speed = speed; }
    public Angle Course
      { get { return _Course; } }
    public Speed Speed
      { get { return _Speed; } }
  }
}
