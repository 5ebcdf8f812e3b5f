/*
 * Handles keys in the fine-payment room (room 12, entered through waypoint 39 while a fine is
 * owed) whenever text entry is inactive. P pays as much of GameState.fine as the chits allow and
 * returns to room 5, and L returns to room 5 without paying.
 */
namespace Game
{
	class AdminProcessor
	{
    	Beeper beeper;
    	Input input;
    	
    	public AdminProcessor(Input input, Beeper beeper)
    	{
    		this.input = input;
    		this.beeper = beeper;
    	}
    	
        public void Process()
        {
        	if (!ProgramState.typing)
        	{
                if (input.pKey)
               	{
               		PayFine();
                	// Room 5 is set even when nothing could be paid, so a fine that is still owed
                	// sends the player back here through NavigateToExit.
                	GameState.room = 5;
               	}
        		if (input.lKey) Leave();
        	}
        }
        
        private void PayFine()
        {
        	// Pays from the wallet first and then from the bank, one chit at a time, until the
        	// fine reaches zero or the source is empty. Each loop bound is read before its loop,
        	// because the fine shrinks inside it. For example, fine 30 with wallet 10 and bank 50
        	// ends with wallet 0, bank 30 and fine 0.
        	if (GameState.chits + GameState.bankChits > 0)
        	{
            	int chitsToTakeFromWallet = GameState.fine;
            	
                for (int i = 0; i < chitsToTakeFromWallet; i++)
                {
                    if (GameState.chits <= 0)
                    	break;

                    GameState.chits -= 1;
                    GameState.fine -= 1;
                }

            	int chitsToTakeFromBank = GameState.fine;

                for (int i = 0; i < chitsToTakeFromBank; i++)
                {
                    if (GameState.bankChits <= 0)
                    	break;

                    GameState.bankChits -= 1;
                    GameState.fine -= 1;
                }
        	}
        	else GameUtil.SendTransmission(GameState.doggos ? (byte)31 : (byte)26, ProgramState.language.GetText("fineNotPaid"));
        }
        
        private void Leave()
        {
            GameState.menuChoice = 0;
            GameState.room = 5;
        }
	}
}
