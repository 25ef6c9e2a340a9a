/*
 * Runs an addition picture puzzle. generateQuestion shows two random operand sprites and computes
 * their sum. It puts the matching answer sprite on one of the first three answer buttons and other
 * random answers on the rest. Each button's GameObject is named after the number it shows, and
 * checkAnswer compares that name with currentAnswer. A match starts SetAnimation and hides
 * puzzleScreen; a miss draws a new question.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class puzzleManager : MonoBehaviour {
    public Sprite[] ques;
    public Sprite[] ans;

    public List<Sprite> ques_List = new List<Sprite>();
    public List<Sprite> Ans_List = new List<Sprite>();

    public Image[] Q_images;
    public Image[] Ans_images;

    public int currentAnswer;

    public GameObject puzzleScreen;

    // Use this for initialization
    void Start () {
        for (int i = 0; i < ans.Length; i++)
        {
            Ans_List.Add(ans[i]);
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void generateQuestion()
    {
        int first = Random.Range(0, ques.Length);
        int second = Random.Range(0, ques.Length);

        Q_images[0].sprite = ques[first];
        Q_images[1].sprite = ques[second];

        // Operand values are indices plus one. Example: indices 2 and 4 give 3 + 5 = 8, shown by
        // ans[7], so ans needs at least twice as many entries as ques.
        int ResultOfSum = (first + 1) + (second + 1);

        currentAnswer = ResultOfSum;

        // The integer overload excludes 3, so the correct answer lands on button 0, 1 or 2.
        int correctButton = Random.Range(0, 3);
        Ans_images[correctButton].sprite = ans[ResultOfSum - 1];
        Debug.Log("Reseult = " + ResultOfSum);

        Ans_images[correctButton].gameObject.name = ResultOfSum.ToString();

        for (int i= 0;i < Ans_images.Length; i++)
        {
            if (i != correctButton)
            {
                int distractor;
                do
                {
                    // Ans_List is filled from ans in Start. The loop redraws until the index
                    // differs from the correct one; it needs at least two answers, and distractors
                    // may repeat each other.
                    distractor = Random.Range(0, Ans_List.Count);
                } while (ResultOfSum - 1 == distractor);
                Ans_images[i].sprite = ans[distractor];
                Debug.Log("Image no = " + i);
                Debug.Log("Opts = " + distractor);

                Ans_images[i].gameObject.name = (distractor + 1).ToString();
            }
        }
    }

    public void checkAnswer(GameObject btn)
    {
        if (btn.name == currentAnswer.ToString())
        {
            AnswerCOrrect();
        }
        else
        {
            OnAnswerWrong();
        }
    }

    public void AnswerCOrrect()
    {
        Debug.Log("Answer correct!");
        SetAnimation.instance.ParentControllAnimation(0);
        puzzleScreen.SetActive(false);
    }

    void ClosePuzzleMenu()
    {
        puzzleScreen.SetActive(false);
    }

    public void OnAnswerWrong()
    {
        Debug.Log("Answer wrong!");
        generateQuestion();
    }
}
