// Stand-in for XNA's GamerServices (sign-in, trial and marketplace), which MonoGame lacks. It
// signs no one in online and sells nothing: the game runs as an unpaid trial, and only a test's
// own call may set IsTrialMode otherwise.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>True (unpaid) unless a test sets it.</summary>
        public static bool IsTrialMode { get; set; } = true;

        /// <summary>Whether the guide is open: never, as this sign-in ends at once.</summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>Signs a local profile in on each of the first paneCount pads.</summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (int pad = 0; pad < paneCount && pad < 4; pad++)
            {
                if (Gamer.SignedInGamers[(PlayerIndex)pad] == null)
                    Gamer.SignedInGamers.signedIn[pad] = new SignedInGamer();
            }
        }

        /// <summary>There is no marketplace: nothing is bought and the trial stays in force.</summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
    }

    public class SignedInGamerCollection
    {
        internal readonly SignedInGamer[] signedIn = new SignedInGamer[4];

        /// <summary>The profile signed in on that pad, or null.</summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return signedIn[(int)index]; }
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
