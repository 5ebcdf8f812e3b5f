namespace Game
{
    /// <summary>
    /// An inventory is 30 slots of [type, amount]. Type 0 marks an empty slot.
    /// </summary>
    internal class InventoryUtil
    {
        // Give one resource of a given type to an inventory.
        public static void Give(short[,] inventory, byte resource)
        {
            Give(inventory, resource, 1);
        }

        // Give a specified amount of resource of a given type to an inventory.
        public static void Give(short[,] inventory, byte resource, short amount)
        {
            bool foundType = false;
            // Only the first stack of the given type receives the amount, so each type is expected
            // to have one stack.
            for (int i = 0; i < 30 && foundType == false; i++)
            {
                // If the inventory already has a stack of the required type.
                if (inventory[i, 0] == resource)
                {
                    // If the number being added to an already existing stack cannot currently overflow
                    // the inventory RAM.
                    if (inventory[i, 1] < 32767 - amount)
                    {
                        inventory[i, 1] += amount;
                    }
                    else
                    {
                        inventory[i, 1] = 32766; // If it would create a number too big to represent in RAM, cap it.
                    }

                    foundType = true;
                }
            }
            // If the requested amount was not found, and the inventory does not already have a stack of the
            // required type.
            if (foundType == false)
            {
                // A new type goes into the first empty slot. If there is none, a warning is shown
                // and the amount is dropped.
                bool foundSlot = false;
                for (int i = 0; i < 30 && foundSlot == false; i++)
                {
                    if (inventory[i, 0] == 0)
                    {
                        inventory[i, 0] = resource;
                        if (inventory[i, 1] < 32767 - amount)
                        {
                            inventory[i, 1] += amount;
                        }
                        else
                        {
                            inventory[i, 1] = 32766; // If it would create a number too big to represent in RAM, cap it.
                        }
                        foundSlot = true;
                    }
                }
                if (foundSlot == false)
                {
                    ProgramUtil.SetWarning(ProgramState.language.GetText("fullInventory"));
                }
            }
        }

        // Returns true if the inventory has one or more of the requested resource.
        public static bool Contains(short[,] inventory, byte resource)
        {
            return GetAmount(inventory, resource) > 0;
        }

        // Remove one resource of a given type from an inventory.
        public static void Take(short[,] inventory, byte resource)
        {
            Take(inventory, resource, 1);
        }

        // Remove a specified amount of resource of a given type from an inventory.
        public static void Take(short[,] inventory, byte resource, short amount)
        {
            // Takes only from a stack holding at least the amount. Otherwise nothing is removed
            // and no error is reported.
            for (int i = 0; i < 30; i++)
            {
                if (inventory[i, 0] == resource && inventory[i, 1] >= amount)
                {
                    inventory[i, 1] -= amount;
                    // A stack emptied to 0 frees its slot by resetting its type to 0.
                    if (inventory[i, 1] <= 0)
                    {
                        inventory[i, 0] = 0;
                    }
                    break;
                }
            }
        }

        // Returns how much of a given resource there is in an inventory.
        public static int GetAmount(short[,] inventory, byte resource)
        {
            // Reports only the first matching stack, which matches Give keeping one stack per
            // type.
            for (int i = 0; i < 30; i++)
            {
                if (inventory[i, 0] == resource)
                {
                    return inventory[i, 1];
                }
            }
            return 0;
        }

        // Swap two stacks of resources, or two equipments in an inventory.
        // Used in the shop, and equipment menus.
        public static void Swap(short[,] inventory, int indexA, int indexB)
        {
            short resourceA = inventory[indexA, 0];
            short amountA = inventory[indexA, 1];
            inventory[indexA, 0] = inventory[indexB, 0];
            inventory[indexA, 1] = inventory[indexB, 1];
            inventory[indexB, 0] = resourceA;
            inventory[indexB, 1] = amountA;
        }
    }
}
