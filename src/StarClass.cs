/*
 * Saves a level's star rating under the key "level{n}stars" by comparing score with fScore (3
 * stars), sScore (2) and tScore (1). Three stars are always written, two only if no more than 2
 * are stored, and one only if no more than 1 is stored, so a lower result never replaces a better
 * one.
 */
using UnityEngine;

public class StarClass : MonoBehaviour
{

    public static void SetStars(int levelno, float score,float fScore,float sScore,float tScore)
    {
        print("level : "+levelno+" Time : "+ score +" f : "+ fScore + " s : "+ sScore + " t : "+ tScore);

        // An unset key reads 0. Example: with 3 stored and a score between sScore and fScore,
        // nothing is written and 3 stays. A score below tScore writes nothing.
        int tempStars= PlayerPrefs.GetInt("level" + levelno + "stars");
        if (score >= fScore)
        {
            PlayerPrefs.SetInt("level" + levelno + "stars",3);
           print("3 Stars");
            
        }
        else if (score>= sScore && score < fScore && tempStars <= 2)
        {
            PlayerPrefs.SetInt("level" + levelno + "stars", 2);
            print("2 Stars");
            
        }
        else if(score>=tScore && score <sScore && tempStars <= 1)
        {
            PlayerPrefs.SetInt("level" + levelno + "stars", 1);
           print("1 Stars");
        }

       
    }
}
