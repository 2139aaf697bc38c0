// Stand-in for Farseer Physics' BodyFactory: builds bodies from lists of polygons.
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Factories
{
    public static class BodyFactory
    {
        /// <summary>
        /// One body with a fixture for each convex polygon (body coordinates).
        /// </summary>
        public static Body CreateCompoundPolygon(World world, List<Vertices> list, float density, BodyType bodyType)
        {
            Body body = new Body(world);
            body.BodyType = bodyType;
            foreach (Vertices v in list)
            {
                body.CreateFixture(new PolygonShape(v, density));
            }
            return body;
        }
    }
}
