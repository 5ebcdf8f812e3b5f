/*
 * Plays the intro sequence. Any key skips straight to the menu. Otherwise a 10 ms tick unfurls
 * slide text, moves puppets, advances slides and stamps a fade pattern into GameState.fadeImage.
 * When the slides run out it switches to menu mode with music track 1. A separate 50 ms timer
 * flips the vibrate flag.
 */
using System;
namespace Game
{
	class IntroProcessor
	{
		private byte textUnfurlCount;
		private short fadeDisplayCounter;
		private short slideDisplayCounter;
		private long lastTick;
		private long lastVibrateUpdate;
		private Beeper beeper;
		private Input input;
		private readonly Random random = new Random();

		public IntroProcessor(Input input, Beeper beeper){
			this.beeper = beeper;
			this.input = input;
		}

		public void Process(){
			ProcessInput();
			ProcessTimers();
		}

		private void ProcessInput(){
			if(input.GetAnyKey()){ //Not key-up because that can get caught up by transition through menu
				beeper.BeepAcknowledge();
				ProgramState.musicTrack = 1;
				ProgramState.mode = Constant.MODE_MENU;
			}
		}

		private void ProcessTimers(){
			long millis = ProgramUtil.GetMillis();
			// Work runs at most once per 10 ms of elapsed time, not once per call, so animation
			// speed does not depend on the frame rate.
			if(millis >= lastTick + 10){
				fadeDisplayCounter++;
				slideDisplayCounter++;
				GameState.introFrame++;

				if(GameState.introSlide >= Resource.introSlides.Length){
					ProgramState.musicTrack = 1;
					ProgramState.mode = Constant.MODE_MENU;
				}else{
					Slide slide = Resource.introSlides[GameState.introSlide];

					// Text grows by one character every third tick, which is roughly every 30 ms.
					textUnfurlCount++;
					if(textUnfurlCount >= 3){
						slide.textLength++;
						textUnfurlCount = 0;
					}
					if(slide.slidePuppets != null){
						foreach(SlidePuppet slidePuppet in slide.slidePuppets){
							// Velocities within ±0.01 count as stationary and are not applied.
							if(slidePuppet.vx < -0.01f || slidePuppet.vx > 0.01f){
								slidePuppet.x += slidePuppet.vx;
							}
							if(slidePuppet.vy < -0.01f || slidePuppet.vy > 0.01f){
								slidePuppet.y += slidePuppet.vy;
							}
						}
					}
					// The check is strictly greater, so a slide with displayFor 100 stays for 101
					// ticks (about 1 s) before introSlide advances.
					if(slideDisplayCounter > slide.displayFor){
						slideDisplayCounter = 0;
						GameState.introSlide++;
					}

					if(GameState.introFade < Resource.introFades.GetLength(0)){
						Fade fade = Resource.introFades[GameState.introFade];

						// Each tick sets 300 random cells in the left half of the screen, to 0
						// when fadeDirection is true and to 16 otherwise, so the image fills in
						// gradually.
						if(fade.fadeDirection){
							for(int f = 0; f < 300; f++){
								GameState.fadeImage[random.Next(ProgramState.midScreenX), random.Next(ProgramState.screenHeight)] = 0;
							}
						}else{
							for(int f = 0; f < 300; f++){
								GameState.fadeImage[random.Next(ProgramState.midScreenX), random.Next(ProgramState.screenHeight)] = 16;
							}
						}
						if(fadeDisplayCounter > fade.displayFor){
							fadeDisplayCounter = 0;
							GameState.introFade++;
						}
					}
				}
				lastTick = millis;
			}
			if(millis >= lastVibrateUpdate + 50){
				GameState.vibrate = !GameState.vibrate;
				lastVibrateUpdate = millis;
			}
		}
	}
}
