namespace Game
{
    class ReadyroomProcessor
    {
        private Beeper beeper;
        private Input input;

        public ReadyroomProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process()
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                ProcessGeneralControls();
            }
        }

        private void ProcessGeneralControls()
        {
            if (input.GetAnyKey())
            {
                GameState.showInfoForTile = -1;
            }

            if (input.leftKey || input.aKey)
            {
                if (GameState.lookingAtCollectible > 0)
                {
                    GameState.lookingAtCollectible--;
                }
            }
            else if (input.rightKey || input.dKey)
            {
                if (GameState.lookingAtCollectible < 15)
                {
                    GameState.lookingAtCollectible++;
                }
            }
            else if (input.iKey)
            {
                // An unowned collectible gives no tone and no info.
                if (AttributeUtil.Contains(GameState.collectibles, (byte)(Constant.TILE_COLLECTIBLES_START + GameState.lookingAtCollectible)))
                {
                    beeper.BeepAcknowledge();
                    GameState.showInfoForTile = (short)(Constant.TILE_COLLECTIBLES_START + GameState.lookingAtCollectible);
                }
            }
            else if (input.lKey)
            {
                Leave();
            }
            else if (input.mKey || input.vKey)
            {
                GameUtil.Transition(GameState.location, Constant.ROOM_SHIP);
            }
        }

        private void Leave()
        {
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_SHIP_STARGAZE;
        }
    }
}
