/*
 * Adjusts a freshly loaded save from an older release to suit the current game. LoadCosmos calls
 * each method after reading the file, for files whose version is earlier than the one in the
 * method's name. Each method works on GameState directly and catches its own exceptions. On a
 * failure it warns and leaves in place any changes made before it.
 */
using System;

namespace Game
{
    class TwiddleUtil
    {
        public static void TwiddleV092()
        {
            try
            {
                if (GameState.systems[0].name.Equals("Doggus")) //don't use ProgramState.language, since it might be a modified version. check by name instead
                {
                    GameState.doggos = true;
                }
                // Runs after the name check, so an exception there, such as a missing first
                // system, also skips this call.
                GameUtil.GiveStartCrew();
            }
            catch (Exception e)
            {
                ProgramUtil.SetWarning("Warning: Failed to perform v0.92 twiddle");
            }
        }

        public static void TwiddleV0100()
        {
            try
            {
                // The cargo scan below runs after these grants, so the granted items go through
                // the same IsCargo check as everything else.
                InventoryUtil.Give(GameState.inventory, 118, 10);
                InventoryUtil.Give(GameState.inventory, 114, 10);
                for (int i = 0; i < 30; i++)
                {
                    if (!TileUtil.IsCargo(GameState.inventory[i, 0])) //if an item is not valid cargo, delete it from the inventory
                    {
                        GameState.inventory[i, 0] = 0;
                        GameState.inventory[i, 1] = 0;
                    }
                }

                if (GameState.perspective >= 2) //As of 0.100, interiors don't support 2d perspective
                {
                    GameState.perspective = 1;
                    GameState.room = Constant.ROOM_SHIP_STARGAZE;
                }
                if (GameState.player3dX <= 0 || GameState.player3dZ <= 0) //older files can load in weird places
                {
                    GameState.player3dX = 28;
                    GameState.player3dZ = 32;
                    GameState.player3dDirection = 2;
                }
            }
            catch (Exception e)
            {
                ProgramUtil.SetWarning("Warning: Failed to perform v0.100 twiddle");
            }
        }

        public static void TwiddleV0101()
        {
            try
            {
                // This method only grants items; unlike TwiddleV0100, it clears no slots.
                InventoryUtil.Give(GameState.inventory, 141, 10);
                InventoryUtil.Give(GameState.inventory, 135, 10);
                InventoryUtil.Give(GameState.inventory, 129, 5);

            }
            catch (Exception e)
            {
                ProgramUtil.SetWarning("Warning: Failed to perform v0.101 twiddle");
            }
        }
    }
}
