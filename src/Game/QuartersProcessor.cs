/*
 * Handles input in the crew quarters. The player moves a selection over six crew slots, two per
 * row, dismisses crew, shows a crew member's info and leaves. In GameState.crew, column 0 above
 * zero marks a filled slot, and column 1 is passed on as the info id and to build the name.
 */
namespace Game
{
    class QuartersProcessor
    {
        private Beeper beeper;
        private Input input;

        public QuartersProcessor(Input input, Beeper beeper)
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
                GameState.showInfoForCrew = -1;
            }

            if (input.upKey || input.wKey)
            {
                beeper.BeepAcknowledge();
                // There is no wrapping: up adds 2 only from slots 0 to 3, so 3 becomes 5 but 5
                // stays put.
                if (GameState.selectedCrewMember < 4)
                {
                    GameState.selectedCrewMember += 2;
                }
            }
            else if (input.downKey || input.sKey)
            {
                beeper.BeepAcknowledge();
                if (GameState.selectedCrewMember >= 2)
                {
                    GameState.selectedCrewMember -= 2;
                }
            }
            else if (input.leftKey || input.aKey)
            {
                beeper.BeepAcknowledge();
                // Even slots are one column and odd slots the other, so left and right only move
                // within a row.
                if (GameState.selectedCrewMember % 2 == 1)
                {
                    GameState.selectedCrewMember--;
                }
            }
            else if (input.rightKey || input.dKey)
            {
                beeper.BeepAcknowledge();
                if (GameState.selectedCrewMember % 2 == 0)
                {
                    GameState.selectedCrewMember++;
                }
            }
            else if (input.mKey)
            {
                // Slot 0 can never be dismissed. The message is built before RemoveCrew, so it
                // still reads the departing member's name data.
                if (GameState.selectedCrewMember > 0 && GameState.crew[GameState.selectedCrewMember, 0] > 0)
                {
                    beeper.BeepAcknowledge();
                    ProgramUtil.SetMessage(ProgramState.language.GetText("dismissed", LanguageUtil.GetCrewName(GameState.crew[GameState.selectedCrewMember, 0], GameState.crew[GameState.selectedCrewMember, 1])));
                    GameUtil.RemoveCrew(GameState.selectedCrewMember);

                    InteriorUtil.UpdateInteriorQuarters();
                }
            }
            else if (input.iKey)
            {
                if (GameState.crew[GameState.selectedCrewMember, 0] > 0)
                {
                    beeper.BeepAcknowledge();
                    GameState.showInfoForCrew = GameState.crew[GameState.selectedCrewMember, 1];
                }
                else
                {
                    beeper.BeepError();
                }
            }
            else if (input.lKey)
            {
                Leave();
            }
            else if (input.uKey || input.vKey)
            {
                GameUtil.Transition(GameState.location, Constant.ROOM_SHIP);
            }
        }

        private void Leave()
        {
            InteriorUtil.UpdateInteriorQuarters();
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_SHIP_STARGAZE;
        }
    }
}
