/*
 * Runs a two-operand arithmetic quiz drawn with digit sprites. GetRandomQuestion picks operands
 * for the static operator, shows them as two-digit image pairs and stores the expected answer
 * string in ans. Update grades once QAnsware is as long as ans, counts the result in TotalCorrect
 * or TotalWrong and plays a sound. It then pauses through waitForShowChar, resets the answer
 * images to question marks and draws the next question, with startTimer and startNew switching
 * between grading, pausing and renewing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class Plus : MonoBehaviour
{

	/// <summary>
	/// Compared with ans as a string; Update clears it whenever a new question is drawn.
	/// </summary>
	public static string QAnsware = "";
	public GameObject AnswerTensLabel;
	public GameObject AnswerOnesLabel;
	public GameObject FirstNumberTensLabel;
	public GameObject FirstNumberOnesLabel;
	public GameObject OperatorLabel;
	public GameObject SecondNumberTensLabel;
	public GameObject SecondNumberOnesLabel;
	public Sprite sprite1;
	public Sprite sprite2;
	public Sprite sprite3;
	public Sprite sprite4;
	public Sprite sprite5;
	public Sprite sprite6;
	public Sprite sprite7;
	public Sprite sprite8;
	public Sprite sprite9;
	public Sprite sprite0;
	public Sprite spritePl;
	public Sprite spriteMi;
	public Sprite spriteMu;
	public Sprite spriteDv;
	public Sprite spriteQue;

	/// <summary>
	/// MinNumber is the inclusive and MaxNumber the exclusive bound of the r.Next draws, so with
	/// the defaults operands fall in 1 to 19.
	/// </summary>
	public static int MinNumber = 1;
	public static int MaxNumber = 20;
	/// <summary>
	/// Upper limit for sums and products, which keeps answers under three digits.
	/// </summary>
	int MaxAns = 99;
	System.Random r = new System.Random();
	private string ans = "";
	/// <summary>
	/// Read through getOperator; an operator other than "+", "-", "*" or "/" leaves ans unchanged
	/// and makes the second number 0.
	/// </summary>
	public static string strOperator;
	private float timeLimit = 1.25f;
	private bool startTimer;
	private bool startNew = true;

	public AudioClip Wrong;
	public AudioClip Correct;

	// Use this for initialization
	void Start()
	{
		GetRandomQuestion();
	}

	/// <summary>
	/// Counts down only while startTimer is set; at zero it stops the timer and flags startNew,
	/// which Update acts on later in the same frame.
	/// </summary>
	void waitForShowChar()
	{
		if (startTimer)
		{
			if (timeLimit > 0)
				timeLimit = timeLimit - Time.deltaTime;
			else
			{
				startTimer = false;
				startNew = true;
			}
		}
	}
	// Update is called once per frame
	void Update()
	{
		waitForShowChar();

		if (!startTimer)
		{
			timeLimit = 1.25f;

			if (!startNew)
			{
				// Grading waits until the typed answer is as long as the expected one, so "12" is
				// not judged after its first digit.
				if (QAnsware.Length == ans.Length)
				{
					if (QAnsware == ans)
					{
						TotalCorrect.totalCorrectCount += 1;
						GetComponent<AudioSource>().PlayOneShot(Correct);
					}
					else
					{
						TotalWrong.totalWrongCount += 1;
						GetComponent<AudioSource>().PlayOneShot(Wrong);
					}

					// While the timer runs, the whole grading block is skipped, so each answer is
					// counted once.
					startTimer = true;

				}
			}
			if (startNew)
			{


				Image img1 = AnswerTensLabel.GetComponent<Image>();

				img1.sprite = spriteQue;
				img1.enabled = true;


				Image img2 = AnswerOnesLabel.GetComponent<Image>();

				img2.sprite = spriteQue;
				img2.enabled = true;
				QAnsware = "";


				GetRandomQuestion();

				// For a one-digit answer only the tens image stays as the question mark; for
				// example, ans "7" hides the ones image.
				if (ans.Length == 1)
				{
					img2.enabled = false;
				}

				startNew = false;
			}
		}


	}



	void GetRandomQuestion()
	{
		// setSprite may have hidden a tens image for a leading zero last time, so all four operand
		// images are shown again first.
		FirstNumberTensLabel.GetComponent<Image>().enabled = true;
		FirstNumberOnesLabel.GetComponent<Image>().enabled = true;
		SecondNumberTensLabel.GetComponent<Image>().enabled = true;
		SecondNumberOnesLabel.GetComponent<Image>().enabled = true;

		string strOperator = getOperator();
		int num1, num2;
		num1 = r.Next(MinNumber, MaxNumber);

		if (strOperator == "/")
		{
			num1 = r.Next(1, 11);
			// checkPrimeNumber is true for 1 and primes, so the loop ends on a composite when
			// MinNumber is at least 1, giving num1 a divisor other than 1 and itself.
			while (checkPrimeNumber(num1))
			{
				num1 = r.Next(MinNumber, MaxNumber);
			}
		}
		else if (strOperator == "*")
		{
			num1 = r.Next(1, 11);
			while (checkPrimeNumber(num1))
			{
				num1 = r.Next(MinNumber, MaxNumber);
			}
		}
		setSpriteToGO(num1, FirstNumberTensLabel, FirstNumberOnesLabel);
		OperatorLabel.GetComponent<Image>().sprite = getStringSprite(strOperator);
		// For "-", num2 comes back negative; it is shown through Math.Abs and setAnsware adds it.
		num2 = getNextNumber(num1, strOperator);
		setSpriteToGO(Math.Abs(num2), SecondNumberTensLabel, SecondNumberOnesLabel);

		setAnsware(num1, num2);

	}

	private void setAnsware(int num1, int num2)
	{


		if (Plus.strOperator == "/")
		{
			// Exact, because getNextNumber returns only a divisor of num1; for example, 12 / 4
			// gives "3".
			ans = (num1 / num2).ToString();

		}
		else if (Plus.strOperator == "*")
		{
			ans = (num1 * num2).ToString();
		}
		else if (Plus.strOperator == "-")
		{
			// num2 is already negative, so the sum is the difference; for example, 9 + (-4) gives
			// "5".
			ans = (num1 + num2).ToString();
		}
		else if (Plus.strOperator == "+")
		{
			ans = (num1 + num2).ToString();
		}
	}

	string getOperator()
	{

		return strOperator;
	}
	int getNextNumber(int PreviousNumber, string PreviousOperator)
	{
		if (PreviousOperator == "/")
		{
			int a = MinNumber;
			if (MinNumber == 1)
				a = 2;

			int ft = r.Next(a, MaxNumber);
			// r.Next excludes MaxNumber; the divisor is never num1 itself, and never 1 when
			// MinNumber is 1.
			while (ft == PreviousNumber || PreviousNumber % ft != 0)
			{
				ft = r.Next(a, MaxNumber);
			}
			return ft;
		}
		else if (PreviousOperator == "*")
		{
			// Multipliers run 2 to 8 and are redrawn while the product reaches MaxAns. For num1
			// 15, 7 gives 105 and is redrawn, while 6 gives 90 and is kept. After more than 20
			// redraws, ft becomes 1 and the product is num1.
			int ft = r.Next(2, 9);
			int tries = 0;
			while (PreviousNumber * ft >= MaxAns)
			{
				ft = r.Next(2, 9);
				tries++;
				if (tries >20)
					ft = 1;

			}
			return ft;

		}
		else if (PreviousOperator == "+" && PreviousNumber == MaxNumber)
		{
			return 0;

		}
		else if (PreviousOperator == "-")
		{
			// The subtrahend lies in MinNumber to num1 - 1, so the difference is at least 1. When
			// num1 equals MinNumber, Next returns MinNumber and the answer is 0.
			return -r.Next(MinNumber, PreviousNumber);
		}
		else if (PreviousOperator == "+")
		{

			int x = r.Next(MinNumber, MaxNumber);
			// Redraws from MinNumber to num1 only while the sum reaches MaxAns, which the default
			// bounds (at most 19 + 19) never do.
			while (PreviousNumber + x >= MaxAns)
			{
				x = r.Next(MinNumber, PreviousNumber + 1);
			}
			return x;

		}
		else
		{
			return 0;
		}

	}


	/// <summary>
	/// Trial division by 2 to Num - 1: 9 returns false at 3, and 7 returns true. It returns true
	/// for 1 and for negatives, and false for 0.
	/// </summary>
	bool checkPrimeNumber(int Num)
	{

		if (Num == 0)
			return false;
		for (int i = 2; i < Num; i++)
		{
			if (Num % i == 0)
			{
				return false;
			}


		}

		return true;
	}

	void setSpriteToGO(int value, GameObject F1, GameObject F2)
	{
		string strV = "";
		// Pads to two characters, so 7 becomes "07" with tens "0" and ones "7".
		if (value < 10)
		{
			strV = "0" + value;
		}
		else
		{
			strV = value.ToString();

		}
		string tensDigit = strV.Substring(0, 1);
		string onesDigit = strV.Substring(1, 1);


		setSprite(F1, F2, getStringSprite(tensDigit), getStringSprite(onesDigit));

	}

	/// <summary>
	/// Maps a one-character digit or operator to its sprite; anything else falls back to sprite0.
	/// </summary>
	Sprite getStringSprite(string value)
	{
		Sprite sprite;
		switch (value)
		{

			case "0":
				sprite = sprite0;
				break;

			case "1":
				sprite = sprite1;
				break;
			case "2":
				sprite = sprite2;
				break;
			case "3":
				sprite = sprite3;
				break;
			case "4":
				sprite = sprite4;
				break;
			case "5":
				sprite = sprite5;
				break;
			case "6":
				sprite = sprite6;
				break;
			case "7":
				sprite = sprite7;
				break;
			case "8":
				sprite = sprite8;
				break;
			case "9":
				sprite = sprite9;
				break;
			case "+":
				sprite = spritePl;
				break;
			case "-":
				sprite = spriteMi;
				break;
			case "*":
				sprite = spriteMu;
				break;
			case "/":
				sprite = spriteDv;
				break;
			default:
				sprite = sprite0;
				break;
		}
		return sprite;
	}

	void setSprite(GameObject lblF1, GameObject lblF2, Sprite F1, Sprite F2)
	{
		Image img = lblF1.GetComponent<Image>();

		img.sprite = F1;
		// A zero tens digit is hidden, so 07 shows as 7; the ones image is never hidden, so 0
		// still shows.
		if (F1 == sprite0)
		{
			img.enabled = false;
		}

		Image img2 = lblF2.GetComponent<Image>();
		img2.sprite = F2;

	}
}
