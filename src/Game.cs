/*
 * A five-letter word-guessing game in which Update runs a per-frame state machine: startWord
 * clears the 5x5 grid and moves through DrawLine, InputLetters and SummaryLine for each row, then
 * WaitForStars, WaitForDialog and Dialog. The grid of buttons, the guessed letters, lineNr,
 * letterNr and the shared countdown time hold the progress between frames. Each row draws its gray
 * buttons one at a time, pre-filling letters already found, then takes touch input from the
 * on-screen keyboard, then colours each button green, yellow or blue. A row that misses destroys
 * its star, and a win sends the remaining stars to the star counter, where each landing adds one
 * to starsScore. The letter and new-word hints spend those stars. setWindow moves one camera
 * between the language, menu and game areas and resets the state to Nothing.
 */
using System.Collections.Generic;
using UnityEngine;
		
public class Game : MonoBehaviour 
{
	/// <summary>
	/// Each name must match the suffix of the language-specific objects, because setLanguage
	/// activates objects by the enum's ToString.
	/// </summary>
	public enum Language{ 
		Pl,
		En
	}
	
	public enum Window{
		Language,
		Game,
		Menu
	}
	
	public enum State{
		DrawLine,
		InputLetters,
		SummaryLine,		
		WaitForDialog,		// dialog is waiting to start
		WaitForStars,		// every star will be collected by member star
		Dialog,				// dialog is waiting to finish
		Nothing
	}
	
	/// <summary>
	/// World-space spacing between grid cells, used for the buttons, the stars column and the
	/// cursor.
	/// </summary>
	public const float BUTTON_SIZE = 9f;
	/// <summary>
	/// Seconds between drawing consecutive gray buttons of a row.
	/// </summary>
	private const float BUTTON_DRAW_TIME = 0.1f;
	/// <summary>
	/// Seconds between colouring consecutive buttons in the summary, also used to stagger the
	/// flying stars.
	/// </summary>
	private const float LETTER_CHECK_TIME = 0.2f;
	
	// Prefabs
	public GameObject letterPrefab;
	public GameObject buttonPrefab;
	public GameObject keyPrefab;
	public GameObject digitPrefab;
	public GameObject starPrefab;
	public GameObject dialogWonPrefab;
	public GameObject dialogLostPrefab;
	/// <summary>
	/// The active win or lose dialog, destroyed by onNextButton.
	/// </summary>
	private GameObject dialog;
	
	// Game panel numbers
	public GameObject scoreStarsGo;
	public GameObject scoreGo;
	
	// Menu panel numbers
	public GameObject menuRecordGo;		// new max score marked in the menu
	
	// Game panel numbers
	public GameObject starGuiGo;
	
	public GameObject cursorGo;					
	public GameObject keyboardHolder;
	public GameObject buttonsHolder;
	public GameObject starsHolder;
	public GameObject malpkaGo;
	public GameObject buttonLanguageGo;
	
	// Window objects
	public GameObject[] languageObjects;
	
	// Audio clips
	public AudioClip audioKey;
	public AudioClip audioShowButton;
	public AudioClip audioStartWord;
	public AudioClip audioGuessedWord;
	public AudioClip audioCompleteDialog;
	public AudioClip audioFailedDialog;
	public AudioClip audioShowLetter;
	
	// ---- State private
	private State state;
	/// <summary>
	/// The top-left grid cell is at (-18, 45); column c is at x = -18 + 9c and row r at y = 45 -
	/// 9r.
	/// </summary>
	private float startButtonsX = -18f;
	private float startButtonsY = 45f;
	/// <summary>
	/// Each window sits in its own region 200 units apart on the Y axis, and all share z = -100.
	/// </summary>
	private Vector3 CAMERA_GAME_POSITION = new Vector3( 0 * 100, 0, -1 * 100 );
	private Vector3 CAMERA_SELECT_LANGUAGE_POSITION = new Vector3( 0, -2 * 100, -1 * 100 );
	private Vector3 CAMERA_MENU_POSITION = new Vector3(    0,  2 * 100, -1 * 100 );
	
	// ---- Letters public
	public Language language;
	
	// ---- Window public
	public Window window;
	
	// ---- Buttons private
	private int lineNr;
	/// <summary>
	/// Indexed [column, row], so buttons[letterNr, lineNr] is the button for one letter of one
	/// guess.
	/// </summary>
	GameObject[,] buttons;
	/// <summary>
	/// One star per row, in column 5 to the right of the grid.
	/// </summary>
	GameObject[] stars;
	
	// ---- Keyboard private
	char[] letters;
	
	// ---- Dictionary public
	public string word;
	
	// ---- Draw line private
	private float time;
	
	// ---- General private
	private Vector3 rt;
	/// <summary>
	/// rt and lb are the world-space top-right and bottom-left corners of the current view,
	/// recomputed whenever the camera moves.
	/// </summary>
	private Vector3 lb;	
	
	// ---- Dialog private
	private bool isWin;
	
	// ---- Stars
	public int starsScore;
	
	// ---- User cursor private 
	private Vector3 cursorPosition = new Vector3(0, 0, -3);
	
	// ---- User select letters private
	private GameObject keyButton;
	private RaycastHit hit;
	/// <summary>
	/// -1 means no touch is being tracked, and no real touch has that id.
	/// </summary>
	private int fingerId = -1;	
	
	// ---- User game complete reaction
	public int score;

	//----- GAME ----
	private void Awake()
	{
		// https://issuetracker.unity3d.com/issues/android-application-dot-targetframerate-is-ignored-in-unity-4-dot-5-dot-4
		QualitySettings.vSyncCount = 0;
		// Vsync is switched off first, because a frame-rate target is ignored while vsync is on.
		Application.targetFrameRate = 30;
	}
	
	// Use this for initialization
	private void Start()
	{
		// Keeps the screen on while the game is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Screen size
		rt = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, 0));
		// The corners are taken before setLanguage, because createKeyboard sizes the keys from
		// them.
		lb = Camera.main.ScreenToWorldPoint(Vector3.zero);		
		
		// Init keyboard chars
		Letters.init();
		
		// App state
		if(Preferences.isLanguage())
		{
			// With a stored language the player goes straight to the menu, and otherwise the
			// language picker is shown first.
			setLanguage(Preferences.getLanguage());
			setWindow(Game.Window.Menu);
		}
		else
		{
			setWindow(Game.Window.Language);
		}
	}
	
	/// <summary>
	/// Begins a whole new run with both counters at zero, unlike startWord, which keeps the stars
	/// and score.
	/// </summary>
	private void startGame()
	{
		setWindow(Game.Window.Game);
		
		// Destroy old buttons
		Util.destroyChildren(buttonsHolder.transform);
		Util.destroyChildren(starsHolder.transform);
		// A fresh 5x5 grid matches the five letters per guess and five guesses per word.
		buttons = new GameObject[5, 5];
		
		setStarsScore(0);
		setScore(0);
		
		// The dictionary must be initialised before startWord asks it for a word.
		Dictionary.init(language);
		startWord();
	}
	
	// ---- Window
	private void setLanguage(Language ln)
	{
		language = ln;
		// Gives "Pl" or "En", the suffix matched against the object names below.
		string code = ln.ToString();
		
		createKeyboard();
		
		// Window buttons
		foreach(GameObject go in languageObjects )
		{
			if( go.name.EndsWith(code) )
			{
				go.SetActive(true);
			}
			else
			{
				go.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Switching windows always sets the state to Nothing, which freezes any word in progress until
	/// startGame or startWord sets a new state.
	/// </summary>
	private void setWindow( Window w ){
		// Window
		window = w;
		state = State.Nothing;
		if( w == Window.Game ){
			Camera.main.transform.position = CAMERA_GAME_POSITION;
		}else if( w == Window.Language ){
			Camera.main.transform.position = CAMERA_SELECT_LANGUAGE_POSITION;
		}else if( w == Window.Menu ){
			Camera.main.transform.position = CAMERA_MENU_POSITION;
		}
		
		// Screen size
		rt = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, 0));
		// The camera has just moved, so the corners are taken again before placing edge-anchored
		// objects.
		lb = Camera.main.ScreenToWorldPoint(Vector3.zero);		
		
		if( w == Window.Game ){
			// Pins the star counter 5 units from the left edge so that it follows the screen's
			// aspect ratio.
			starGuiGo.transform.position = new Vector3( lb.x + 5, starGuiGo.transform.position.y, starGuiGo.transform.position.z );
		}
		else if( w == Window.Menu ){
			// Anchors this object 3 units inside the right edge and the language button 5 units
			// inside the left edge, each offset by half its scale.
			malpkaGo.transform.position = new Vector3( rt.x - malpkaGo.transform.localScale.x/2 - 3, malpkaGo.transform.position.y, malpkaGo.transform.position.z );
			buttonLanguageGo.transform.position = new Vector3( lb.x + buttonLanguageGo.transform.localScale.x/2 + 5, buttonLanguageGo.transform.position.y, buttonLanguageGo.transform.position.z );
			
			// The menu shows the stored best score for the current language.
			Number.setValue( getHighScore(language), digitPrefab, menuRecordGo, Number.Alignment.Left, 0.8f );
		}
		
		// Ads
		if( w == Window.Game )
		{
			// The banner exists only while the game window is shown.
			AdMobManager.createBanner();
		}
		else
		{
			AdMobManager.destroyBanner();
		}
		
	}

	// ---- Language window buttons
	public void onLanguageButton(){
		audio.PlayOneShot( audioKey );
		setWindow( Window.Language );
	}
	public void onEnglishButton(){
		Preferences.setLanguage( Language.En );
		
		audio.PlayOneShot( audioKey );
		setLanguage(Game.Language.En);
		setWindow( Window.Menu );
	}
	/// <summary>
	/// Stores the choice first, so that the next Start skips the language window.
	/// </summary>
	public void onPolishButton(){
		Preferences.setLanguage( Language.Pl );
		
		audio.PlayOneShot( audioKey );
		setLanguage(Game.Language.Pl);
		setWindow( Window.Menu );
	}

	// ---- Menu window buttons
	public void onStartButton()
	{
		audio.PlayOneShot(audioKey);
		startGame();
	}

	// ---- Dialog
	public void onNextButton()
	{
		audio.PlayOneShot(audioKey);
		// Only a win keeps the score and stars by moving to the next word, and a loss restarts
		// through startGame, which zeroes both.
		Destroy(dialog);
		
		if(isWin)
		{
			// Play again
			startWord();
		}
		else
		{
			startGame();
		}
	}

	// ---- Game window buttons
	public void onLetterButton()
	{
		// A hint costs 2 stars and fills the slot under the cursor with the correct letter, marked
		// green at once.
		if( state == State.InputLetters && starsScore >= 2 )
		{
			audio.PlayOneShot(audioShowLetter);
			// letterNr still points at the slot being filled, because onLetter advances it only
			// afterwards.
			Letters.setButtonColor(buttons[letterNr, lineNr], Letters.ButtonColor.Green);
			onLetter(word[letterNr]);
			setStarsScore(starsScore - 2);
		}
	}

	public void onNewWordButton()
	{
		// A new word costs 4 stars and replaces the current word, keeping the score.
		if( state == State.InputLetters && starsScore >= 4 )
		{
			startWord();
			setStarsScore(starsScore - 4);
		}
	}
	
	// ---- Stars
	private void setStarsScore( int score )
	{
		// Every change of the star count goes through here so that the on-screen digits stay in
		// sync.
		starsScore = score;
		Number.setValue( score, digitPrefab, scoreStarsGo, Number.Alignment.Left, 1 );
	}
	
	// remember: it is called back by Star when it lands
	public void starFinish()
	{
		setStarsScore(starsScore + 1);
	}
	
	// ---- Score
	private void setScore( int score )
	{
		this.score = score;
		Number.setValue( score, digitPrefab, scoreGo, Number.Alignment.Center, 1 );
		
		// The best score is saved as soon as it is passed, so it survives even if the run is left
		// unfinished.
		int high = Preferences.getHiscore(language);
		if( score > high )
		{
			Preferences.setHiscore(language, this.score);
		}
	}
	
	public int getHighScore( Language ln )
	{
		return Preferences.getHiscore(ln);
	}
	
	// ---- User cursor private
	private void checkCursor()
	{
		// The cursor is shown only while letters can be typed, under the next empty slot.
		if( state == State.InputLetters )
		{
			cursorGo.SetActive(true);
			
			// The spacing matches the button grid used in drawLine.
			cursorPosition.x = startButtonsX + BUTTON_SIZE * letterNr - 0.3f;
			cursorPosition.y = startButtonsY - BUTTON_SIZE * lineNr - 2;
			cursorGo.transform.position = cursorPosition;
		}
		else
		{
			cursorGo.SetActive(false);
		}
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// Back acts as navigation: it quits from the language or menu window and leaves the game
		// for the menu, except while a dialog is open.
		if (Input.GetKeyDown(KeyCode.Escape))  
		{
			// Language window
			if( window == Window.Language )
			{
				Application.Quit();  
			}
			// Game window
			else if( window == Window.Game && state != State.Dialog )
			{
				setWindow( Window.Menu );
			}
			// Menu window
			else if( window == Window.Menu )
			{
				Application.Quit();
			}
			// Skips the rest of the frame so that the state machine does not run right after a
			// window change.
			return;
		}
		
		// Runs every frame so that the cursor follows letterNr and hides outside input.
		checkCursor();
		
		if( state == State.DrawLine )
		{
			drawLine();
		}
		else if( state == State.InputLetters )
		{
			checkLettersInput();
		}
		else if( state == State.SummaryLine )
		{
			summaryLine();
		}

		// WaitForStars
		else if( state == State.WaitForStars )
		{
			// The first countdown comes from summaryLine's 0.4 s, and after it the dialog waits 2
			// s so that the stars can land.
			time -= Time.deltaTime;
			if( time <= 0 )
			{
				time = 2f;
				state = State.WaitForDialog;
				audio.PlayOneShot(audioGuessedWord);

				// One point per guessed word, and saving a new best score happens inside setScore.
				setScore( score + 1 );
				
				// Move stars
				float timeToAdd = 0.4f;
				// Only stars from the winning row onward are left, so a win on the first row sends
				// 5 stars and a win on the last row sends 1.
				for(int i=lineNr; i<5; i++ )
				{
					// Each star starts 0.2 s after the one before, beginning at 0.4 s.
					Star star = (Star)stars[i].GetComponent(typeof(Star));
					star.startMove(timeToAdd, starGuiGo.transform.position );
					timeToAdd += LETTER_CHECK_TIME;
				}
			}
		}
		// Next dialog
		else if( state == State.WaitForDialog ){
			time -= Time.deltaTime;
			if( time <= 0 )
			{
				// Dialog blocks Escape, and only onNextButton leaves this state.
				state = State.Dialog;
				
				if(isWin)
				{
					dialog = Instantiate(dialogWonPrefab, new Vector3(0, 0, -10), Quaternion.identity) as GameObject;
					audio.PlayOneShot(audioCompleteDialog);
				}
				else
				{
					dialog = Instantiate(dialogLostPrefab, new Vector3(0, 0, -10), Quaternion.identity) as GameObject;
					audio.PlayOneShot(audioFailedDialog);
				}
			}
		}
	}

	// ---- Keyboard
	private void startWord()
	{
		// Destroy old buttons
		Util.destroyChildren(buttonsHolder.transform);
		// The old grid and stars are cleared before building the new ones so that a new word can
		// start mid-game.
		Util.destroyChildren(starsHolder.transform);
		
		// The rest of the class relies on this word having exactly five characters.
		word = Dictionary.getNextWord(language);
		// '.' marks a slot that is not yet filled, and getNextLetterNr searches for it.
		letters = new char[5];
		for(int i=0; i<letters.Length; i++)
		{
			letters[i] = '.';
		}
		
		// Play restarts at the top row.
		lineNr = 0;
		
		stars = new GameObject[5];
		for( int i=0; i<stars.Length; i++)
		{
			// Row i's star is placed in column 5, level with grid row i.
			stars[i] = Instantiate(starPrefab, new Vector3(startButtonsX + BUTTON_SIZE * 5, startButtonsY - BUTTON_SIZE * i, 0), Quaternion.identity) as GameObject;
			stars[i].transform.parent = starsHolder.transform;
		}
		
		// The first gray button appears BUTTON_DRAW_TIME after this call.
		startDrawLine();
		
		audio.PlayOneShot(audioStartWord);
	}
	
	// ---- Draw line
	private void startDrawLine()
	{
		// The first button is delayed by a full interval, like the ones after it.
		time = BUTTON_DRAW_TIME;
		buttonNr = 0;
		state = State.DrawLine;
	}
	
	// ---- User input letter
	private int buttonNr;
	/// <summary>
	/// The current column, shared by input, summary and cursor.
	/// </summary>
	private int letterNr;
	
	private void startInputLetters()
	{
		// Letters in the right place are kept and every other slot is cleared, so the next row
		// pre-fills the letters already found.
		for(int i=0; i<word.Length; i++)
		{
			if( letters[i] != word[i] )
			{
				letters[i] = '.';
			}
		}
		
		// The cursor starts at the first slot not already filled.
		letterNr = getNextLetterNr(0);
		state = State.InputLetters;
	}

	// ---- User completed whole line
	private string tmpWord;
	
	private void startSummaryLine(){
		time = LETTER_CHECK_TIME;
		letterNr = 0;
		state = State.SummaryLine;
		
		// tmpWord starts as a copy of the word with every correctly placed letter replaced by '.',
		// so that only unmatched letters can earn yellow.
		char[] tmpa = word.ToCharArray();
		for(int i=0; i<word.Length; i++ )
		{
			if( letters[i] == word[i] )
			{
				tmpa[i] = '.';
			}
		}
		tmpWord = new string(tmpa);
	}

	// ---- Draw line
	private void drawLine()
	{
		// One button per expired interval, left to right, so a row takes five intervals to draw.
		time -= Time.deltaTime;
		if (time < 0)
		{
			GameObject button = Letters.createButton( Letters.ButtonColor.Gray, startButtonsX + BUTTON_SIZE * buttonNr, startButtonsY - BUTTON_SIZE * lineNr, 0, buttonPrefab );
			button.transform.parent = buttonsHolder.transform;
			// This slot already holds the right letter from an earlier row, so it is drawn green
			// with its letter at once.
			buttons[buttonNr, lineNr] = button;

			// Automat draw next green letter
			if( word[buttonNr] == letters[buttonNr] )
			{
				Letters.setButtonColor(button, Letters.ButtonColor.Green);
				Letters.drawLetter( letters[buttonNr], startButtonsX + BUTTON_SIZE * buttonNr, startButtonsY - BUTTON_SIZE * lineNr, -2, letterPrefab, buttonsHolder.transform );
			}
			// After the fifth button (index 4) the row is complete and input begins.
			if( buttonNr >= 4 )
			{
				startInputLetters();
			}
			else
			{
				buttonNr++;
				time = BUTTON_DRAW_TIME;
			}
		}
	}

	// ---- Select letter
	private void onLetter(char letter)
	{
		// The letter is stored and drawn in the current slot, then the cursor jumps over any slots
		// already filled.
		letters[letterNr] = letter;
		Letters.drawLetter( letter, startButtonsX + BUTTON_SIZE * letterNr, startButtonsY - BUTTON_SIZE * lineNr, -2, letterPrefab, buttonsHolder.transform );
		
		letterNr = getNextLetterNr(letterNr);
		// When no empty slot remains, getNextLetterNr returns 10 and the row is checked.
		if( letterNr >= 5 )
		{
			startSummaryLine();
		}
	}
	
	// ---- Summary
	private void summaryLine()
	{
		// Each tick colours one button and lowers the previous one, so that exactly one button is
		// raised at a time.
		time -= Time.deltaTime;
		
		// Button
		if( time < 0 )
		{
			if( letterNr <= 4 )
			{
				Letters.ButtonColor color = Letters.ButtonColor.Blue;
				
				// For word "lemon" and guess "melon", tmpWord starts as "l.m.." and slots 1, 3 and
				// 4 are green.
				if( tmpWord[letterNr] == '.' ) // The exact word letter position
				{
					color = Letters.ButtonColor.Green;
				}
				else if( tmpWord.Contains(letters[letterNr].ToString()) ) // Proper letter is in the word
				{
					// 'm' finds its match at index 2, making tmpWord "l._..", and later 'l'
					// consumes index 0. A letter is yellow only as many times as it is still
					// unmatched in the word.
					color = Letters.ButtonColor.Yellow;
					
					// Take first same character position
					int pos = tmpWord.IndexOf(letters[letterNr].ToString());
					char[] tmpa = tmpWord.ToCharArray();
					// '_' is used instead of '.', so that a later position is not taken for an
					// exact match.
					tmpa[pos] = '_';
					tmpWord = new string(tmpa);
				}
				
				// Set final color
				Letters.setButtonColor( buttons[letterNr, lineNr], color );
				audio.PlayOneShot(audioShowButton);
				
				Letters.setButtonForeground( buttons[letterNr, lineNr], true );
			}
			// Lowers the button coloured on the previous tick, including the last one on the extra
			// tick when letterNr is 5.
			if( letterNr > 0 )
			{
				Letters.setButtonForeground( buttons[letterNr-1, lineNr], false );
			}
			// The sixth tick decides the row after all five colours are shown.
			if( letterNr >= 5 )
			{
				// tmpWord stays all dots only when every slot was an exact match, because yellows
				// leave '_' behind.
				if( tmpWord == "....." ) // Won
				{
					isWin = true;
					time = 0.4f;
					state = State.WaitForStars;
				}
				else
				{
					// A missed row costs its star, which lowers the reward of a later win.
					Destroy( stars[lineNr] );
					stars[lineNr] = null;
					
					// Rows 0 to 3 lead to another guess, and a miss on row 4 loses the word.
					if( lineNr < 4 ) // Next line
					{
						lineNr ++;
						startDrawLine();
					}
					else // Lost, show dialog
					{
						// A loss skips the star flight and waits 1 s before the dialog.
						isWin = false;
						time = 1;
						state = State.WaitForDialog;
					}
				}
			}
			else
			{
				letterNr ++;
				time = LETTER_CHECK_TIME;
			}
		}
	}
	
	private int getNextLetterNr( int from ){
		for(int i=from; i<5; i++ )
		{
			if( letters[i] == '.')
			{
				return i;
			}
		}
		// 10 is returned when no slot from 'from' onward is empty, and callers check for values of
		// 5 or more.
		return 10;
	}
	
	// ---- Create keyboard
	private void createKeyboard()
	{
		// Destroy old buttons
		Util.destroyChildren(keyboardHolder.transform);
		
		// The Polish rows hold 8 keys and the English rows 7.
		float buttonCount = 8; // char in line
		if( language == Language.En ){
			buttonCount = 7;
		}
		// The keys fill the visible width, so with a 56-unit view an English key is 8 units wide
		// with a padding of 8/7, about 1.14.
		float buttonWidth = (rt.x - lb.x)/buttonCount;
		float buttonHeight = buttonWidth;
		float padding = buttonHeight/7.0f; // Space between buttons

		// The centre of the first key sits half a key in from the left edge.
		float startX = -(rt.x - lb.x)/2 + buttonWidth/2;
		float lineDistance = 9;
		float startLineY = -13;
		
		if( language == Language.Pl )
		{
			// 32 Polish letters in four rows of 8.
			Letters.createKeys( startX, startLineY, 0, buttonWidth, padding, "aąbcćdeę", keyPrefab, keyboardHolder.transform );
			Letters.createKeys( startX, startLineY-1 * lineDistance, 0, buttonWidth, padding, "fghijklł", keyPrefab, keyboardHolder.transform );
			Letters.createKeys( startX, startLineY-2 * lineDistance, 0, buttonWidth, padding, "mnńoóprs", keyPrefab, keyboardHolder.transform );
			Letters.createKeys( startX, startLineY-3 * lineDistance, 0, buttonWidth, padding, "śtuwyzźż", keyPrefab, keyboardHolder.transform );
		}
		else
		{
			Letters.createKeys( startX, startLineY, 0, buttonWidth, padding, "abcdefg", keyPrefab, keyboardHolder.transform );
			Letters.createKeys( startX, startLineY-1 * lineDistance, 0, buttonWidth, padding, "hijklmn", keyPrefab, keyboardHolder.transform );
			Letters.createKeys( startX, startLineY-2 * lineDistance, 0, buttonWidth, padding, "opqrstu", keyPrefab, keyboardHolder.transform );
			// The last English row has only 5 letters and is shifted by one key, leaving one empty
			// column on each side.
			Letters.createKeys( startX + buttonWidth, startLineY-3 * lineDistance, 0, buttonWidth, padding, "vwxyz", keyPrefab, keyboardHolder.transform );
		}
		
	}
	
	// ---- User letters input
	private void checkLettersInput()
	{
		// ---- Mobile
		// touch
		bool touchBegin = false, touchEnd = false, touchMove = false;
		// A key is chosen by pressing it and releasing the same finger over it, and dragging can
		// move the selection.
		Vector2 touchPosition = Vector2.zero;
		int tmpFingerId =  -1;
 
		// A press counts only when exactly one finger is down.
		if (Input.touchCount == 1)
		{
			touchBegin 	= (Input.GetTouch (0).phase == TouchPhase.Began);
			if( touchBegin )
			{
				touchPosition  =   Input.GetTouch(0).position;
				tmpFingerId = Input.GetTouch(0).fingerId;
			}
		}

		if( touchBegin ) // begin
		{
			Ray ray = Camera.main.ScreenPointToRay( touchPosition );
			// Only objects tagged "Key" can be selected, and the finger is remembered so that the
			// release can be matched.
			if(Physics.Raycast(ray.origin, ray.direction * 10, out hit)){
				if( hit.transform.gameObject.tag.Equals("Key") )
				{
					selectKey( hit.transform.gameObject );
					fingerId = tmpFingerId;
				}
			}
		}
		else // end
		{
			// Looks for the end or cancel of the tracked finger, and with fingerId -1 nothing
			// matches.
			for(int i=0; i<Input.touchCount; i++)
			{
				if( Input.GetTouch(i).fingerId == fingerId )
				{
					touchEnd 	= (Input.GetTouch (i).phase == TouchPhase.Ended) || (Input.GetTouch (i).phase == TouchPhase.Canceled);
					if( touchEnd )
					{
						touchPosition  =   Input.GetTouch(i).position;
					}
				}
			}
			
			if( touchEnd )
			{
				Ray ray = Camera.main.ScreenPointToRay( touchPosition );
				if(Physics.Raycast(ray.origin, ray.direction * 10, out hit)){
					// The letter is entered only if the release is over the key still selected.
					if( hit.transform.gameObject == keyButton )
					{
						Key k = (Key)hit.transform.gameObject.GetComponent(typeof(Key));

						audio.PlayOneShot( audioKey );
						onLetter( k.key );
					}
				}
				
				// Every release clears the selection and the tracked finger, whether or not a
				// letter was entered.
				unselectKey();
				fingerId = -1;
			}
			else // move
			{
				for(int i=0; i<Input.touchCount; i++)
				{
					if( Input.GetTouch(i).fingerId == fingerId )
					{
						touchMove 	= (Input.GetTouch (i).phase == TouchPhase.Moved);
						if( touchMove )
						{
							touchPosition  =   Input.GetTouch(i).position;
						}
					}
				}
				
				// Dragging matters only while a key is held.
				if( touchMove && keyButton != null )
				{
					Ray ray = Camera.main.ScreenPointToRay( touchPosition );
					if(Physics.Raycast(ray.origin, ray.direction * 10, out hit)){
						if( hit.transform.gameObject.tag.Equals("Key") )
						{
							if( keyButton == hit.transform.gameObject ) // on same key
							{
								// Staying on the same key changes nothing.
								return;
							}
							else if( keyButton != hit.transform.gameObject ) // go to other key
							{
								unselectKey();
								
								selectKey(  hit.transform.gameObject );
								return;
							}
						}
					}
					
					// Dragging off every key cancels the press.
					unselectKey();
					fingerId = -1;
				}
			}
		}
	}
	
	private void selectKey(GameObject key)
	{
		// Only one key can look pressed, so the previous key is raised first.
		unselectKey();
		
		keyButton = key;
		Letters.setKeyUpDown(keyButton, true);
	}
	
	/// <summary>
	/// Raises the held key, if any, and forgets it.
	/// </summary>
	private void unselectKey(){
		if(keyButton != null )
		{
			Letters.setKeyUpDown(keyButton, false);
		}
		
		keyButton = null;
	}
}
