/*
 * Runs the end-of-round dialog. Start shows only the children for the current language, spawns a
 * fader as a child that reports back to this object, and hides the inner Dialog panel. When the
 * fader finishes it calls onFader, which shows the panel, fills in the current score and that
 * language's high score, and lays out the last word as green letter tiles. Closing destroys the
 * dialog and then notifies eventObject. A Game component must be on the main camera.
 */
using UnityEngine;

public class Dialog: MonoBehaviour {
	public GameObject faderPrefab;
	public GameObject eventObject;
	public GameObject[] languageObjects;

    public enum DialogType{Won, Lost};
    public DialogType dialogType = DialogType.Won;
    private GameObject goFader;
    private GameObject goDialog;
    private GameObject scoreGo;
    private GameObject recordGo;
    private Game game;
    private float startButtonsX = -18;
    private float startButtonsY = 12;
    private float BUTTON_SIZE = 9f;

    // Use this for initialization
    void Start()
    {
        game = (Game)Camera.main.gameObject.GetComponent(typeof(Game));                

		setLanguage (game.language.ToString ());
		
        goFader = Instantiate(faderPrefab) as GameObject;
        goFader.transform.parent = transform;

        Fader fader = (Fader)goFader.GetComponent(typeof(Fader));
        // The fader's completion message comes back here as onFader.
        fader.eventObject = gameObject;

        goDialog = Util.getChildGameObject(gameObject, "Dialog");
        scoreGo = Util.getChildGameObject(goDialog, "Score");
        recordGo = Util.getChildGameObject(goDialog, "ScoreRekord");

        Button buttonNext = (Button)Util.getChildGameObject(goDialog, "ButtonNext").GetComponent(typeof(Button));
        // The Next button sends its message straight to the Game object, not to this dialog.
        buttonNext.eventObject = game.gameObject;

        goDialog.SetActive(false);
    }
	
	void setLanguage(string code)
	{
		foreach (GameObject go in languageObjects) {
			// Objects are matched by name suffix; with language En, for example, an object whose
			// name ends in "En" is shown and the others are hidden.
			if (go.name.EndsWith(code))
				go.SetActive (true);
			else
				go.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	public void onFader() {
	    goDialog.SetActive(true);

        Number.setValue(game.score, game.digitPrefab, scoreGo, Number.Alignment.Left, 1f);
        Number.setValue(game.getHighScore(game.language), game.digitPrefab, recordGo, Number.Alignment.Left, 1f);

        lastWord();
	}

    public void onButtonClose()
    {
        // Unity destroys the object at the end of the frame, so the message below is still sent.
        Destroy(gameObject);

        if(eventObject != null)
            eventObject.SendMessage("onDialogClose");
    }
	
	void lastWord()
	{
		for (int q = 0; q < game.word.Length; q++) {
			// Tiles sit 9 units apart from x = -18, so a five-letter word uses x = -18, -9, 0, 9
			// and 18, and each letter is drawn one unit further along negative z than its tile.
			GameObject wordButton = Letters.createButton(Letters.ButtonColor.Green, startButtonsX + BUTTON_SIZE * q, startButtonsY, -22, game.buttonPrefab);
			wordButton.transform.parent = transform;
			Letters.drawLetter(game.word[q], startButtonsX + BUTTON_SIZE * q, startButtonsY, -23, game.letterPrefab, transform);
		}

	}
}
