/*
 * Hands out words in random order, with no repeats until the whole list has been used. init builds
 * a random ordering of indices sized to the chosen language's list, and getNextWord walks through
 * it and reshuffles after the last index. init must run before getNextWord, and getNextWord should
 * receive the same language that was passed to init, because the index range comes from that list.
 */
using UnityEngine;

public class Dictionary
{
	public static string[] wordsPl = {      "akcja", "atlas", "autor", "babka", "balon", "banan", "barwa",
									"baton", "berło", "bluza", "bomba", "budka", "butla", "chleb",
									"cytat", "deska", "donos", "droga", "drzwi", "dział", "dzień",
									"epoka", "farba", "ferie", "fotel", "fotka", "gogle", "gumka",
									"głowa", "hałas", "honor", "język", "kabel", "karma", "karta",
									"kefir", "klasa", "kolec", "kolor", "komar", "komin", "konto",
									"kreda", "krowa", "kubek", "kwiat", "lalka", "lampa", "laska",
									"leżak", "lilia", "linia", "masło", "małpa", "miara", "miska",
									"mięso", "mleko", "model", "morze", "motyl", "motyw", "nauka",
									"niebo", "obraz", "ocena", "oczko", "ogień", "ogród", "okrąg",
									"pajac", "palec", "pasja", "patyk", "pilot", "piłka", "pokój",
									"polak", "polka", "pomoc", "pudło", "punkt", "płyta", "ramka",
									"rdzeń", "robot", "rosół", "rower", "rybak", "rynek", "rzecz",
									"rzeka", "sanki", "scena", "serce", "serek", "skała", "sklep",
									"skład", "smuga", "sokół", "sosna", "stopa", "stryj", "sufit",
									"suseł", "szafa", "szlak", "szosa", "szpic", "szyba", "szyja",
									"słowo", "tacka", "tarka", "tarło", "taśma", "teatr", "temat",
									"trasa", "trawa", "tytuł", "ulica", "wafel", "wagon", "wiara",
									"wiatr", "wieko", "wieża", "worek", "wujek", "wyraz", "wędka",
									"zasób", "zegar", "ząbek", "ławka", "łyżka", "łóżko", "łącze",
									"śledź", "świat", "żabka", "żurek", "życie"};
	
	public static string[] wordsEn = {  "angle", "board", "brain", "bread", "chair", "chief", "child",
		"class", "coach", "coast", "color", "crash", "crowd", "diary", "dream", "earth", "enemy",
		"event", "field", "floor", "frame", "glass", "globe", "grass", "group", "guest", "heart",
		"horse", "house", "image", "knife", "layer", "light", "model", "money", "month", "mouth",
		"movie", "music", "night", "noise", "ocean", "order", "owner", "paper", "party", "photo",
		"place", "plate", "point", "power", "river", "robot", "shape", "sheet", "shore", "sight",
		"sound", "space", "spoon", "squad", "staff", "stage", "stamp", "state", "steel", "stone",
		"store", "story", "table", "theme", "thing", "title", "tooth", "topic", "track", "trail",
		"train", "trick", "truth", "uncle", "voice", "water", "woman", "world" };
	
	/// <summary>
	/// This holds the indices 0..n-1 in random order, and currentWord is the position of the next
	/// index to hand out.
	/// </summary>
	static int[] suffle;
	
	static int currentWord;
	
	public static void init(Game.Language language)
	{
		// The position is reset so the new ordering is read from its start.
		currentWord = 0;
		
		if (language == Game.Language.En)
			suffle = new int[wordsEn.Length];		
		else
			suffle = new int[wordsPl.Length];

		for (int q=0; q<suffle.Length; q++)
			suffle[q] = q;
		
		suffleTab();
	}
	
	static void suffleTab ()
	{
		// Each pass is a Fisher-Yates shuffle, and the whole shuffle is run three times.
		for (int k=0; k<3; k++)
		{
			for (int i=0; i<suffle.Length; i++)
			{
				int t = suffle[i];
				// The integer Random.Range excludes its upper bound, so r falls between i and
				// Length-1; with three indices, for example, position 0 swaps with 0, 1 or 2.
				int r = Random.Range (i, suffle.Length);
				suffle[i] = suffle[r];
				suffle[r] = t;
			}
		}
	}
	
	public static string getNextWord (Game.Language language)
	{
		// Once every index has been used, the same array is reshuffled in place, so each word
		// appears once per n calls. A word can still come back to back across the reshuffle.
		if (currentWord >= suffle.Length)
		{
			currentWord = 0;
			suffleTab();
		}
		int index = suffle[currentWord];
		string word;
		if (language == Game.Language.En)
			word = wordsEn[index];
		else
			word = wordsPl[index];
		
		currentWord++;
		
		return word;
	}
}
