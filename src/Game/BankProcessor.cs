using System;

namespace Game
{
	class BankProcessor
	{
    	Beeper beeper;
    	Input input;
        Random random;
    	
    	public BankProcessor(Input input, Beeper beeper)
    	{
    		this.input = input;
    		this.beeper = beeper;
    		
        	random = new Random();
    	}
    	
        public void Process()
        {
        	if (!ProgramState.typing)
        	{
	            // W and D are also walking keys in InteriorProcessor, but it walks the player only
	            // in room 5, so here they only move chits.
	            if (input.wKey)
	            {
	                // A transfer happens only if the source holds the whole amount. With 5 chits
	                // in the bank and a size of 10, W does nothing.
	                if (GameState.bankChits >= GameState.bankTransactionSize)
	                {
	                    GameState.bankChits -= GameState.bankTransactionSize;
	                    GameState.chits += GameState.bankTransactionSize;
	                }
	            }
	            else if (input.dKey)
	            {
	                if (GameState.chits >= GameState.bankTransactionSize)
	                {
	                    GameState.bankChits += GameState.bankTransactionSize;
	                    GameState.chits -= GameState.bankTransactionSize;
	                }
	            }
        		else if (input.iKey) IncreaseBankTransactionSize();
	            else if (input.eKey) DecreaseBankTransactionSize();
        		else if (input.lKey) Leave();
        	}
        }
        
        /// <summary>
        /// Steps the size up through 1, 10, 100 and 1000, and holds at 1000. Any other stored value
        /// resets to 10.
        /// </summary>
        private void IncreaseBankTransactionSize()
        {
        	switch (GameState.bankTransactionSize)
        	{
               	case 1: GameState.bankTransactionSize = 10; break;
               	case 10: GameState.bankTransactionSize = 100; break;
               	case 100: GameState.bankTransactionSize = 1000; break;
               	case 1000: break;
               	default: GameState.bankTransactionSize = 10; break;
        	}
        }
        
        /// <summary>
        /// Steps the size down through 1000, 100, 10 and 1, and holds at 1. Any other stored value
        /// resets to 1.
        /// </summary>
        private void DecreaseBankTransactionSize()
        {
        	switch (GameState.bankTransactionSize)
        	{
               	case 1: GameState.bankTransactionSize = 1; break;
               	case 10: GameState.bankTransactionSize = 1; break;
               	case 100: GameState.bankTransactionSize = 10; break;
               	case 1000: GameState.bankTransactionSize = 100; break;
               	default: GameState.bankTransactionSize = 1; break;
        	}
        }

        private void Leave()
        {
            GameState.menuChoice = 0;
            GameState.room = 5;
        }
    }
}
