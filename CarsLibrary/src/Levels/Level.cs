/*
 * Level 1, with fifteen terrain strips, ground at Y 8 and two cars, a Bus and a Jeep. The file
 * also holds the static entry points that pick the current level and reach the player car.
 * SetCurrentLevel(int) builds the level class for numbers 1 to 9, falls back to Level for any
 * other value, and unloads the previous current level before replacing it. Level2 to Level9 are
 * passed as Level, so they derive from it and override the getters shown here.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;
using FarseerPhysics.Common.PolygonManipulation;
using FarseerPhysics.Common.Decomposition;
using FarseerPhysics.Dynamics;
using CarsLibrary.Levels.Objects;

using CarsLibrary.Cars;

namespace CarsLibrary.Levels
{
    public class Level : BaseLevel
    {
        public Level()
        {

        }

        public virtual int GetNumber()
        {
            return 1;
        }

        /// <summary>
        /// Replaces the base ground of 14, so level 1's strips rest 6 sim units higher on screen.
        /// </summary>
        public override int GetGroundY()
        {
            return 8;
        }

        public virtual float GetPlayerStartX()
        {
            return 1;
        }

        protected override void InitLand()
        {
            textureNames = new List<string>();
            // Order matters, because LoadNextStep places the strips left to right in list order.
            textureNames.Add("Levels/1/level1_1");
            textureNames.Add("Levels/1/level1_2");
            textureNames.Add("Levels/1/level1_3");
            textureNames.Add("Levels/1/level1_4");
            textureNames.Add("Levels/1/level1_5");
            textureNames.Add("Levels/1/level1_6");
            textureNames.Add("Levels/1/level1_7");
            textureNames.Add("Levels/1/level1_8");
            textureNames.Add("Levels/1/level1_9");
            textureNames.Add("Levels/1/level1_10");
            textureNames.Add("Levels/1/level1_11");
            textureNames.Add("Levels/1/level1_12");
            textureNames.Add("Levels/1/level1_13");
            textureNames.Add("Levels/1/level1_14");
            textureNames.Add("Levels/1/level1_15");
        }

        public static Level GetCurrentLevel()
        {
            return currentLevel;
        }

        private static void SetCurrentLevel(Level l)
        {
            // Unloading first frees the previous level's bodies and content, including its
            // ContentManager, before the new level is stored.
            if (currentLevel != null)
            {
                currentLevel.Unload();
            }
            currentLevel = l;

        }

        public static void SetCurrentLevel(int i)
        {
            switch (i)
            {
                case 1:
                    SetCurrentLevel(new Level());
                    break;
                case 2:
                    SetCurrentLevel(new Level2());
                    break;
                case 3:
                    SetCurrentLevel(new Level3());
                    break;
                case 4:
                    SetCurrentLevel(new Level4());
                    break;
                case 5:
                    SetCurrentLevel(new Level5());
                    break;
                case 6:
                    SetCurrentLevel(new Level6());
                    break;
                case 7:
                    SetCurrentLevel(new Level7());
                    break;
                case 8:
                    SetCurrentLevel(new Level8());
                    break;
                case 9:
                    SetCurrentLevel(new Level9());
                    break;
                // Any number outside 1 to 9, including 0 or a negative, loads level 1.
                default:
                    SetCurrentLevel(new Level());
                    break;
            }

        }


        protected override void InitCars()
        {
            Cars = new List<BaseCar>();
            // Both cars start at GetCarsStartY, with the Bus 7 units right of the Jeep; with the
            // default start X of 0 they sit at X 15 and X 8.
            Cars.Add(new Bus(_world, _scale, _content, new Vector2(15 + GetCarsStartX(), GetCarsStartY())));
            Cars.Add(new Jeep(_world, _scale, _content, new Vector2(8 + GetCarsStartX(), GetCarsStartY())));
        }

        private static object lockObject = new object();

        public int GetFinish()
        {
            return finishX;
        }

        /// <summary>
        /// Removes only the first object whose tracking body is b, and does nothing when none
        /// matches.
        /// </summary>
        public void Remove(Body b)
        {
            for (int i = 0; i < levelObjects.Count; i++)
            {
                if (levelObjects[i].GetTrackingBody() == b)
                {
                    levelObjects.RemoveAt(i);
                    break;
                }
            }

        }
        public override string GetName()
        {
            // Also selects the XML file that Load reads the level's objects from.
            return "level1";
        }

        public static void SetPlayerCar(BaseCar player)
        {
            // Static, so all controls share one player car through GetPlayerCar until it is
            // replaced; it is null until first set.
            playerCar = player;
        }

        public static BaseCar GetPlayerCar()
        {
            return playerCar;
        }

        public override string GetSkyTextureName()
        {
            return "west";
        }

        public override string GetSkyTextureFolder()
        {
            return "Levels/1";
        }

    }
}
