// Stand-in for Farseer Physics' body type, collision category and collision callback types.
using System;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Static bodies never move; dynamic bodies move under gravity, contacts and joints.
    /// </summary>
    public enum BodyType
    {
        Static,
        Dynamic,
    }

    /// <summary>
    /// Collision category bits. Two fixtures collide when each one's categories meet the other's
    /// CollidesWith mask.
    /// </summary>
    [Flags]
    public enum Category
    {
        None = 0,
        Cat1 = 1 << 0,
        Cat2 = 1 << 1,
        Cat3 = 1 << 2,
        Cat4 = 1 << 3,
        Cat5 = 1 << 4,
        Cat6 = 1 << 5,
        Cat7 = 1 << 6,
        Cat8 = 1 << 7,
        All = int.MaxValue,
    }

    /// <summary>
    /// Called once when two fixtures start touching; fixtureA belongs to the body whose handler
    /// runs. Returning false lets the pair pass through each other until they separate.
    /// </summary>
    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contacts.Contact contact);

    /// <summary>
    /// Called once when two touching fixtures stop touching; fixtureA belongs to the body whose
    /// handler runs.
    /// </summary>
    public delegate void OnSeparationEventHandler(Fixture fixtureA, Fixture fixtureB);
}
