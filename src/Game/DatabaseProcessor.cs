/*
 * Handles input while reading the database. Left and right page through the entries, L leaves, and
 * a timer erases random pixels of the shared fade image on every call. Inside a pirate port, with
 * player3dZ below half of TILEMAP_DEPTH, the pirate database replaces the normal one for the page
 * limit, and leaving the pirate port can advance the grog story.
 */
namespace Game
{
    class DatabaseProcessor
    {
        /// <summary>
        /// Time of the last erase pass. It starts at 0, so the first pass runs as soon as the clock
        /// reaches the interval.
        /// </summary>
        private long lastDatabaseFadeTime;
        private Beeper beeper;
        private Input input;
        private global::System.Random random;

        public DatabaseProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            this.random = new global::System.Random();
        }

        public void Process(System system, Entity entity)
        {
            long currentTime = ProgramUtil.GetMillis();
            bool isEntityPiratePortAndPlayerInside = GameUtil.IsEntityPiratePort(system, entity);
            // Paging and leaving are ignored while typing, but the fade timer below still runs.
            if (!ProgramState.typing)
            {
                if (input.leftKey || input.aKey)
                {
                    // Left stops at page 0; each actual page change restarts the fade through
                    // RefreshDatabaseFade.
                    if (GameState.databasePage > 0)
                    {
                        GameState.databasePage--;
                        // database page has changed, reset fade
                        Graphics2D.RefreshDatabaseFade();
                    }
                }
                else if (input.rightKey || input.dKey)
                {
                    string[,] database;
                    if (isEntityPiratePortAndPlayerInside && GameState.player3dZ < Constant.TILEMAP_DEPTH / 2)
                    {
                        database = ProgramState.language.pirateDatabase;
                    }
                    else
                    {
                        database = ProgramState.language.database;
                    }

                    // The last page is the row count minus one, and paging doesn't wrap.
                    if (GameState.databasePage < database.GetLength(0) - 1)
                    {
                        GameState.databasePage++;
                        // database page has changed, reset fade
                        Graphics2D.RefreshDatabaseFade();
                    }
                }
                else if (input.lKey)
                {
                    Leave();

                    // Fires only while the story point is STORY_TO_GROG and then moves it on, so a
                    // later leave doesn't repeat the transmission.
                    if (isEntityPiratePortAndPlayerInside && GameState.storyPoint == Constant.STORY_TO_GROG)
                    {
                        GameUtil.SendTransmission(Constant.CONTACT_ORIGIN_0, GameState.grogSystem, ProgramState.language.GetText("grogEnergySignature"));
                        GameState.storyPoint = Constant.STORY_GROG_SEARCHING_FOR_HOME;
                    }
                }
            }

            ProcessDatabaseFadeTimer(currentTime);
        }

        private void ProcessDatabaseFadeTimer(long currentTime)
        {
            if (currentTime >= (lastDatabaseFadeTime + Constant.INTERVAL_DATABASE_FADE_DESTROY))
            {
                // Each pass clears up to 300 random pixels; the same pixel can be picked twice, so
                // fewer may change. Random.Next(n) returns 0 to n-1, which keeps both indices
                // inside the image.
                for (int i = 0; i < 300; i++)
                {
                    GameState.databaseFadeImage[random.Next(Constant.DATABASE_FADE_IMAGE_WIDTH), random.Next(Constant.DATABASE_FADE_IMAGE_DEPTH)] = false;
                }
                lastDatabaseFadeTime = currentTime;
            }
        }

        private void Leave()
        {
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_SHIP_STARGAZE;
        }
    }
}
