/*
 * Builds the table's physics world once, sized from the preferred back buffer: the table rectangle
 * is centred on screen, then Farseer bodies and geoms are made for two balls, eight static walls
 * and ten player rectangles, each with a matching outline texture and centre origin. The table
 * sizes must be set before anything else, because every size and position below derives from
 * tableSize or tableRect. Each object's texture is made before its geom, since geoms and some
 * positions read the texture's Width and Height. spriteBatch, PhysicsSimulator and ball must
 * already exist when LoadGamePhysics runs. Player start positions are copied into the r*o fields,
 * and swing limits into maxSwingDist1 and maxSwingDist2.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using FarseerGames.FarseerPhysics.Factories;

using Foosball.DrawingSystem;

namespace Foosball
{
    public partial class Game1 : Game
    {
        //== PHYSICS
        //rod player rectangle sizes
        int playerWidth;
        /// <summary>
        /// Both sizes are set in LoadGamePhysics as a truncated fraction of the table times two, so
        /// they are always even and split evenly around a centre; at a 1280-wide back buffer they
        /// come to 32 by 52.
        /// </summary>
        int playerHeight;
        //== Load Game Physical Properties
        private void LoadGamePhysics()
        {
            PhysicsSimulator.Enabled = true;
            // BiasFactor sets how much of the overlap between colliding geoms the simulator pushes
            // apart per step; the same value holds for every object made below.
            PhysicsSimulator.BiasFactor = 0.7f;       

            //==table size
            tableSize = new Vector2(graphics.PreferredBackBufferWidth - graphics.PreferredBackBufferWidth/5, (graphics.PreferredBackBufferWidth - graphics.PreferredBackBufferWidth/5) * .5650f);
            // The table takes four fifths of the back buffer width, with height 0.565 of that, and
            // is centred on screen. For 1280x720: tableSize is 1024 by 578.56, and tableRect is X
            // 128, Y 70 (from 70.72), width 1024, height 578, so Right is 1152 and Bottom is 648.
            tableRect = new Rectangle((int)(graphics.PreferredBackBufferWidth / 2 - tableSize.X / 2), (int)(graphics.PreferredBackBufferHeight / 2 - tableSize.Y / 2), (int)tableSize.X, (int)tableSize.Y);

            // tableO is always the zero vector.
            tableO = Vector2.Zero;
       
            //geom
            int categoryPhysics = 20;
            // borderThickness is in pixels and does not scale with the table, unlike the sizes
            // below.
            int borderThickness = 50;
            // With a 1024-wide table: 1024 * 0.04 = 40.96, truncated to 40, so each ball's radius
            // is 20.
            int ballDiameter = (int)(tableSize.X * .04f);
            //set rectangle sizes
            playerWidth = (int)(tableSize.X * .0163f)*2;
            // Truncation happens before the doubling: 1024 * 0.0163 = 16.69 gives 16, so width 32;
            // 578.56 * 0.046 = 26.61 gives 26, so height 52.
            playerHeight = (int)(tableSize.Y * .046f)*2;

            //restitution coefficient
            float wallRestitution = 1.4f;
            //friction coefficient
            float wallFriction = 10;

            // Both balls share these values, so a change here changes both.
            float ballRestitution = 0.01f;
            // Friction is 10 for the balls, the walls and the players alike.
            float ballFriction = 10f;

            //centers
            maxSwingDist1.X = tableSize.X * (45f / 460f) / 2;
            // Both pairs are halved, so they read as distances either side of a centre. With a
            // 1024 by 578.56 table: X = 1024 * 45 / 460 / 2 ≈ 50.09, Y = 578.56 * 0.3030769 / 2 ≈
            // 87.67.
            maxSwingDist1.Y = tableSize.Y * 0.3030769f / 2;

            maxSwingDist2.X = tableSize.X * (45f / 460f) / 2;
            // Same X as maxSwingDist1; Y is wider: 578.56 * 0.52 / 2 ≈ 150.43.
            maxSwingDist2.Y = tableSize.Y * 0.52f / 2;     

            //restitution and friction for the player rectangles
            float playerRestitution = 1f;
            float playerFriction = 10f;

            // 200 against the balls' 0.5, so player bodies lose speed far faster than the balls.
            float playerLinearDrag = 200;

            //create physical game objects

            //ball
            ballTexture = DrawingHelper.CreateCircleTexture(spriteBatch.GraphicsDevice, ballDiameter / 2, Color.White, Color.Black);
            // Half the texture's size, the point at its centre.
            ballOrigin = new Vector2(ballTexture.Width / 2f, ballTexture.Height / 2f);

            // The radius passes through integer division (40 / 2 = 20); the mass is 10.
            ballBody = BodyFactory.Instance.CreateCircleBody(PhysicsSimulator, ballDiameter / 2, 10f);
            // At the table's centre: X = 1152 - 512 = 640, Y = 578 / 2 + 70 = 359, all in integer
            // math.
            ballBody.Position = new Vector2(tableRect.Right - tableRect.Width / 2, (tableRect.Height / 2 + tableRect.Top));
            // The geom uses the same radius as the body. categoryPhysics is the last argument to
            // every geom factory call in this method, so changing it affects circles and
            // rectangles at once.
            ballGeom = GeomFactory.Instance.CreateCircleGeom(PhysicsSimulator, ballBody, ballDiameter / 2, categoryPhysics);
            ballGeom.RestitutionCoefficient = ballRestitution;
            ballGeom.FrictionCoefficient = ballFriction;
            // Ball one gets rotational drag 10; ball two gets 100.
            ballBody.RotationalDragCoefficient = 10;
            ballBody.LinearDragCoefficient = .5f;

            // Built from ball's size, not ballTexture's, so ball must already be assigned when
            // this runs or a NullReferenceException is thrown.
            ballO= new Vector2(ball.Width / 2, ball.Height / 2);

            //ball 2
            ball2Texture = DrawingHelper.CreateCircleTexture(spriteBatch.GraphicsDevice, ballDiameter / 2, Color.White, Color.Black);
            ball2Origin = new Vector2(ball2Texture.Width / 2f, ball2Texture.Height / 2f);

            ball2Body = BodyFactory.Instance.CreateCircleBody(PhysicsSimulator, ballDiameter / 2, 10f);
            // Same X as the first ball, but a quarter of the way down: 578 / 4 + 70 = 214.
            ball2Body.Position = new Vector2(tableRect.Right - tableRect.Width / 2, (tableRect.Height / 4 + tableRect.Top));
            ball2Geom = GeomFactory.Instance.CreateCircleGeom(PhysicsSimulator, ball2Body, ballDiameter / 2, categoryPhysics);
            ball2Geom.RestitutionCoefficient = ballRestitution;
            ball2Geom.FrictionCoefficient = ballFriction;
            // Ten times the first ball's rotational drag, so ball two stops spinning sooner; the
            // other properties match.
            ball2Body.RotationalDragCoefficient = 100;
            ball2Body.LinearDragCoefficient = .5f;

            // Also taken from ball, not ball2Texture, so it always equals ballO.
            ball2O = new Vector2(ball.Width / 2, ball.Height / 2);

            //WALLS
            //====
           
            //make this for the left border, and copy it and rotate it to make the rest.
            leftBorderTopTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, borderThickness, (int)(tableSize.Y*1.5/2/1.4), Color.White, Color.Black);
            // Texture height: 578.56 * 1.5 / 2 / 1.4 ≈ 309.9, truncated to 309. The body gets
            // height (int)tableSize.Y / 2 = 289, since the cast binds before the division, but the
            // geom is built from the texture's 50 by 309, so the collision shape follows the
            // texture.
            leftBorderTopOrigin = new Vector2((float)leftBorderTopTexture.Width / 2, (float)leftBorderTopTexture.Height / 2);

            leftBorderTopBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, borderThickness, (int)tableSize.Y/2, 1f);
            // X = 128 - 25 = 103, just outside the left edge. Y = 578 / 3 + 70 - 144.5 ≈ 118.2, so
            // the 309-tall wall spans about -36 to 272.7, leaving the middle of the left side
            // open.
            leftBorderTopBody.Position = new Vector2(tableRect.Left - leftBorderTopTexture.Width / 2, ((float)tableRect.Height) / 3 + tableRect.Top - tableRect.Height * .25f);
            leftBorderTopGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, leftBorderTopBody, leftBorderTopTexture.Width, leftBorderTopTexture.Height, categoryPhysics);
            // Set after the geom exists; a static body is not moved by the simulation, so mass
            // given to the factory has no visible effect.
            leftBorderTopBody.IsStatic = true;
            leftBorderTopGeom.RestitutionCoefficient = wallRestitution;
            leftBorderTopGeom.FrictionCoefficient = wallFriction;

            leftBorderBottomTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, borderThickness, (int)( (tableSize.Y * 1.5) /2/ 1.4), Color.White, Color.Black);
            leftBorderBottomOrigin = new Vector2((float)leftBorderBottomTexture.Width / 2, (float)leftBorderBottomTexture.Height / 2);

            leftBorderBottomBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, borderThickness, (int)tableSize.Y/2, 1f);
            // Mirror of the top piece: Y = 648 - 192.7 + 144.5 ≈ 599.8, spanning about 445.3 to
            // 754.3. The gap between the two left walls, about 272.7 to 445.3, is centred on the
            // ball's start height of 359.
            leftBorderBottomBody.Position = new Vector2(tableRect.Left - leftBorderBottomTexture.Width / 2, tableRect.Bottom -  (tableRect.Height / 3f) + tableRect.Height * .25f);
            leftBorderBottomGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, leftBorderBottomBody, leftBorderBottomTexture.Width, leftBorderBottomTexture.Height, categoryPhysics);
            leftBorderBottomBody.IsStatic = true;
            leftBorderBottomGeom.RestitutionCoefficient = wallRestitution;
            leftBorderBottomGeom.FrictionCoefficient = wallFriction;

            leftGoalBackTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, borderThickness, (int)(tableSize.Y * 1.5 / 2 / 1.4), Color.White, Color.Black);
            leftGoalBackOrigin = new Vector2((float)leftGoalBackTexture.Width / 2, (float)leftGoalBackTexture.Height / 2); 

            leftGoalBackBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, borderThickness, (int)tableSize.Y / 2, 1f);
            // 50 / 4 is integer division, so X = 128 - 25 - 12 = 91, only 12 pixels further out
            // than the border pieces. Y is the table centre, 359, so its 309-pixel height spans
            // about 204.5 to 513.5 and closes the gap behind the side opening.
            leftGoalBackBody.Position = new Vector2(tableRect.Left - leftGoalBackTexture.Width / 2 - leftBorderTopTexture.Width / 4, tableRect.Top + tableRect.Height / 2f);
            leftGoalBackGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, leftGoalBackBody, leftGoalBackTexture.Width, leftGoalBackTexture.Height, categoryPhysics);
            leftGoalBackBody.IsStatic = true;
            leftGoalBackGeom.RestitutionCoefficient = wallRestitution;
            leftGoalBackGeom.FrictionCoefficient = wallFriction;

            topBorderTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, (int)(tableSize.X * 1.5), borderThickness, Color.White, Color.Black);
            // Width is 1.5 times the table (1536 for a 1024 table); the body is created 1024 wide,
            // but the geom uses the 1536 texture, so it reaches 256 pixels past each side.
            topBorderOrigin = new Vector2((float)topBorderTexture.Width / 2, (float)topBorderTexture.Height / 2);

            topBorderBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, (int)tableSize.X, borderThickness, 1f);
            // X is the table centre, 640; Y = 70 - 25 = 45, so the wall's lower face lies on the
            // table's top edge.
            topBorderBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Top - topBorderTexture.Height / 2);
            topBorderGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, topBorderBody, topBorderTexture.Width, topBorderTexture.Height, categoryPhysics);
            topBorderBody.IsStatic = true;
            topBorderGeom.RestitutionCoefficient = wallRestitution;
            topBorderGeom.FrictionCoefficient = wallFriction;

            rightBorderTopTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, borderThickness, (int)(tableSize.Y * 1.5 / 2 / 1.4), Color.White, Color.Black);
            rightBorderTopOrigin = new Vector2((float)rightBorderTopTexture.Width / 2, (float)rightBorderTopTexture.Height / 2);

            rightBorderTopBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, borderThickness, (int)tableSize.Y/2, 1f);
            // Mirror of the left top piece: X = 1152 + 25 = 1177, same Y as on the left.
            rightBorderTopBody.Position = new Vector2(tableRect.Right + rightBorderTopTexture.Width / 2, (tableRect.Height / 3f) + tableRect.Top - tableRect.Height * .25f);
            rightBorderTopGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, rightBorderTopBody, rightBorderTopTexture.Width, rightBorderTopTexture.Height, categoryPhysics);
            rightBorderTopBody.IsStatic = true;
            rightBorderTopGeom.RestitutionCoefficient = wallRestitution;
            rightBorderTopGeom.FrictionCoefficient = wallFriction;

            rightBorderBottomTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, borderThickness, (int)(tableSize.Y * 1.5 / 2 / 1.4), Color.White, Color.Black);
            rightBorderBottomOrigin = new Vector2((float)rightBorderBottomTexture.Width / 2, (float)rightBorderBottomTexture.Height / 2);

            rightBorderBottomBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, borderThickness, (int)tableSize.Y/2, 1f);
            // Same Y as the left bottom piece, so the right-side gap matches the left one.
            rightBorderBottomBody.Position = new Vector2(tableRect.Right + rightBorderBottomTexture.Width / 2, tableRect.Bottom-(tableRect.Height / 3f) + tableRect.Height * .25f);
            rightBorderBottomGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, rightBorderBottomBody, rightBorderBottomTexture.Width, rightBorderBottomTexture.Height, categoryPhysics);
            rightBorderBottomBody.IsStatic = true;
            rightBorderBottomGeom.RestitutionCoefficient = wallRestitution;
            rightBorderBottomGeom.FrictionCoefficient = wallFriction;

            rightGoalBackTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, borderThickness, (int)(tableSize.Y * 1.5 / 2 / 1.4), Color.White, Color.Black);
            rightGoalBackOrigin = new Vector2((float)rightGoalBackTexture.Width / 2, (float)rightGoalBackTexture.Height / 2);

            rightGoalBackBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, borderThickness, (int)tableSize.Y / 2, 1f);
            // X = 1152 + 25 + 12 = 1189, the mirror of the left goal back at 91.
            rightGoalBackBody.Position = new Vector2(tableRect.Right + rightGoalBackTexture.Width / 2 + rightBorderTopTexture.Width / 4, tableRect.Top + tableRect.Height / 2f);
            rightGoalBackGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, rightGoalBackBody, rightGoalBackTexture.Width, rightGoalBackTexture.Height, categoryPhysics);
            rightGoalBackBody.IsStatic = true;
            rightGoalBackGeom.RestitutionCoefficient = wallRestitution;
            rightGoalBackGeom.FrictionCoefficient = wallFriction;

            bottomBorderTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, (int)(tableSize.X*1.5), borderThickness, Color.White, Color.Black);
            bottomBorderOrigin = new Vector2((float)bottomBorderTexture.Width / 2, (float)bottomBorderTexture.Height / 2);

            bottomBorderBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, (int)tableSize.X, borderThickness, 1f);
            // Y = 648 + 25 = 673, so the wall's upper face lies on the table's bottom edge.
            bottomBorderBody.Position = new Vector2(tableRect.Width / 2 + tableRect.Left, tableRect.Bottom + bottomBorderTexture.Height / 2);
            bottomBorderGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, bottomBorderBody, bottomBorderTexture.Width, bottomBorderTexture.Height, categoryPhysics);
            bottomBorderBody.IsStatic = true;
            bottomBorderGeom.RestitutionCoefficient = wallRestitution;
            bottomBorderGeom.FrictionCoefficient = wallFriction;           
                       

            //PLAYERS
            //====

            //Three player rectangles
            r1ATexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            // Every player rectangle below repeats the same steps with only the position changing:
            // texture from playerWidth by playerHeight, centre origin, a body of mass 100 sized
            // from the texture, a matching geom, and the shared player settings.
            r1AOrigin = new Vector2((float)r1ATexture.Width / 2, (float)r1ATexture.Height / 2);
            r1ABody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r1ATexture.Width, r1ATexture.Height, 100f);
            // X = 128 + 1024 * 0.0902173 ≈ 220.4. Y uses the float tableSize, not the integer
            // tableRect: 578.56 / 4.5 + 70 ≈ 198.6.
            r1ABody.Position = new Vector2(tableRect.Left + tableSize.X * .0902173f, tableSize.Y/4.5f + tableRect.Top);
            // Vector2 is a struct, so this keeps a copy of the start position that later moves of
            // the body do not change.
            r1Ao = r1ABody.Position;
            r1AGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r1ABody, r1ATexture.Width, r1ATexture.Height, categoryPhysics);
            r1AGeom.RestitutionCoefficient = playerRestitution;
            r1AGeom.FrictionCoefficient = playerFriction;
            // Infinite moment of inertia keeps the rectangle from rotating when hit.
            r1ABody.MomentOfInertia = float.PositiveInfinity;
            // With this false, forces given through ApplyForce have no effect on this body.
            r1ABody.ReactsToAppliedForce = false; 
            r1ABody.LinearDragCoefficient = playerLinearDrag;

            r1BTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            r1BOrigin = new Vector2((float)r1BTexture.Width / 2, (float)r1BTexture.Height / 2);
            r1BBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r1BTexture.Width, r1BTexture.Height, 100f);
            // Same X as r1A, at the vertical centre: 578.56 / 2 + 70 ≈ 359.3.
            r1BBody.Position = new Vector2(tableRect.Left + tableSize.X *.0902173f, tableSize.Y / 2 + tableRect.Top);
            r1Bo = r1BBody.Position;
            r1BGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r1BBody, r1BTexture.Width, r1BTexture.Height, categoryPhysics);
            r1BGeom.RestitutionCoefficient = playerRestitution;
            r1BGeom.FrictionCoefficient = playerFriction;
            r1BBody.MomentOfInertia = float.PositiveInfinity;
            r1BBody.ReactsToAppliedForce = false; 
            r1BBody.LinearDragCoefficient = playerLinearDrag;

            r1CTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            r1COrigin = new Vector2((float)r1CTexture.Width / 2, (float)r1CTexture.Height / 2);
            r1CBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r1CTexture.Width, r1CTexture.Height, 100f);
            // Mirror of r1A about the centre: 648 - 128.6 ≈ 519.4.
            r1CBody.Position = new Vector2(tableRect.Left + tableSize.X * .0902173f, tableRect.Bottom - tableSize.Y / 4.5f);
            r1Co = r1CBody.Position;
            r1CGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r1CBody, r1CTexture.Width, r1CTexture.Height, categoryPhysics);
            r1CGeom.RestitutionCoefficient = playerRestitution;
            r1CGeom.FrictionCoefficient = playerFriction;
            r1CBody.MomentOfInertia = float.PositiveInfinity;
            r1CBody.ReactsToAppliedForce = false; 
            r1CBody.LinearDragCoefficient = playerLinearDrag;

            
            //Player Physics
            r2ATexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight , Color.White, Color.Black);
            r2AOrigin = new Vector2((float)r2ATexture.Width / 2, (float)r2ATexture.Height / 2);
            r2ABody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r2ATexture.Width, r2ATexture.Height, 100f);
            // X = 128 + 1024 * 0.2356521 ≈ 369.3; Y = 578.56 / 3 + 70 ≈ 262.9.
            r2ABody.Position = new Vector2(tableRect.Left + tableSize.X * .2356521f, tableSize.Y / 3 + tableRect.Top);
            r2Ao = r2ABody.Position;
            r2AGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r2ABody, r2ATexture.Width, r2ATexture.Height, categoryPhysics);
            r2AGeom.RestitutionCoefficient = playerRestitution;
            r2AGeom.FrictionCoefficient = playerFriction;
            r2ABody.MomentOfInertia = float.PositiveInfinity;
            r2ABody.ReactsToAppliedForce = false; 
            r2ABody.LinearDragCoefficient = playerLinearDrag;

            r2BTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            r2BOrigin = new Vector2((float)r2BTexture.Width / 2, (float)r2BTexture.Height / 2);
            r2BBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r2BTexture.Width, r2BTexture.Height, 100f);
            // Mirror of r2A: 648 - 192.9 ≈ 455.1; this set has two rectangles, not three.
            r2BBody.Position = new Vector2(tableRect.Left + tableSize.X * .2356521f, tableRect.Bottom - tableSize.Y /3);
            r2Bo = r2BBody.Position;
            r2BGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r2BBody, r2BTexture.Width, r2BTexture.Height, categoryPhysics);
            r2BGeom.RestitutionCoefficient = playerRestitution;
            r2BGeom.FrictionCoefficient = playerFriction;
            r2BBody.MomentOfInertia = float.PositiveInfinity;
            r2BBody.ReactsToAppliedForce = false; 
            r2BBody.LinearDragCoefficient = playerLinearDrag;


            //player physics 2

            r3ATexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            r3AOrigin = new Vector2((float)r3ATexture.Width / 2, (float)r3ATexture.Height / 2);
            r3ABody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r3ATexture.Width, r3ATexture.Height, 100f);
            // Measured from the right edge with r2's fraction: 1152 - 241.3 ≈ 910.7, so r3 mirrors
            // r2 across the table.
            r3ABody.Position = new Vector2(tableRect.Right - tableSize.X * .2356521f, tableSize.Y / 3 + tableRect.Top); 
            r3Ao = r3ABody.Position;
            r3AGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r3ABody, r3ATexture.Width, r3ATexture.Height, categoryPhysics);
            r3AGeom.RestitutionCoefficient = playerRestitution;
            r3AGeom.FrictionCoefficient = playerFriction;
            r3ABody.MomentOfInertia = float.PositiveInfinity;
            r3ABody.ReactsToAppliedForce = false;
            r3ABody.LinearDragCoefficient = playerLinearDrag;

            r3BTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            r3BOrigin = new Vector2((float)r3BTexture.Width / 2, (float)r3BTexture.Height / 2);
            r3BBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r3BTexture.Width, r3BTexture.Height, 100f);
            // Same Y as r2B, so r3A and r3B mirror r2A and r2B.
            r3BBody.Position = new Vector2(tableRect.Right - tableSize.X * .2356521f, tableRect.Bottom - tableSize.Y /3);
            r3Bo = r3BBody.Position;
            r3BGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r3BBody, r3BTexture.Width, r3BTexture.Height, categoryPhysics);
            r3BGeom.RestitutionCoefficient = playerRestitution;
            r3BGeom.FrictionCoefficient = playerFriction;
            r3BBody.MomentOfInertia = float.PositiveInfinity;
            r3BBody.ReactsToAppliedForce = false;
            r3BBody.LinearDragCoefficient = playerLinearDrag;


            //Player Physics 4

            r4ATexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            r4AOrigin = new Vector2((float)r4ATexture.Width / 2, (float)r4ATexture.Height / 2);
            r4ABody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r4ATexture.Width, r4ATexture.Height, 100f);
            // 1152 - 92.4 ≈ 1059.6, mirroring r1A across the table; r4 has three rectangles like
            // r1.
            r4ABody.Position = new Vector2(tableRect.Right - tableSize.X * .0902173f, tableSize.Y / 4.5f + tableRect.Top);
            r4Ao = r4ABody.Position;
            r4AGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r4ABody, r4ATexture.Width, r4ATexture.Height, categoryPhysics);
            r4AGeom.RestitutionCoefficient = playerRestitution;
            r4AGeom.FrictionCoefficient = playerFriction;
            r4ABody.MomentOfInertia = float.PositiveInfinity;
            r4ABody.ReactsToAppliedForce = false;
            r4ABody.LinearDragCoefficient = playerLinearDrag;

            r4BTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            r4BOrigin = new Vector2((float)r4BTexture.Width / 2, (float)r4BTexture.Height / 2);
            r4BBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r4BTexture.Width, r4BTexture.Height, 100f);
            // Same height as r1B, the vertical centre.
            r4BBody.Position = new Vector2(tableRect.Right - tableSize.X *.0902173f, tableSize.Y / 2 + tableRect.Top);
            r4Bo = r4BBody.Position;
            r4BGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r4BBody, r4BTexture.Width, r4BTexture.Height, categoryPhysics);
            r4BGeom.RestitutionCoefficient = playerRestitution;
            r4BGeom.FrictionCoefficient = playerFriction;
            r4BBody.MomentOfInertia = float.PositiveInfinity;
            r4BBody.ReactsToAppliedForce = false;
            r4BBody.LinearDragCoefficient = playerLinearDrag;

            r4CTexture = DrawingHelper.CreateRectangleTexture(spriteBatch.GraphicsDevice, playerWidth, playerHeight, Color.White, Color.Black);
            r4COrigin = new Vector2((float)r4CTexture.Width / 2, (float)r4CTexture.Height / 2);
            r4CBody = BodyFactory.Instance.CreateRectangleBody(PhysicsSimulator, r4CTexture.Width, r4CTexture.Height, 100f);
            // Same height as r1C, about 519.4.
            r4CBody.Position = new Vector2(tableRect.Right - tableSize.X * .0902173f, tableRect.Bottom - tableSize.Y / 4.5f);
            r4Co = r4CBody.Position;
            r4CGeom = GeomFactory.Instance.CreateRectangleGeom(PhysicsSimulator, r4CBody, r4CTexture.Width, r4CTexture.Height, categoryPhysics);
            r4CGeom.RestitutionCoefficient = playerRestitution;
            r4CGeom.FrictionCoefficient = playerFriction;
            r4CBody.MomentOfInertia = float.PositiveInfinity;
            r4CBody.ReactsToAppliedForce = false;
            r4CBody.LinearDragCoefficient = playerLinearDrag;

        }

        /// <summary>
        /// One static instance serves the whole class; making a new Random per call could, on .NET
        /// Framework, seed several from the same clock tick and repeat their values.
        /// </summary>
        private static Random random = new Random();
    }
}
