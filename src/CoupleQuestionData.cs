/// <summary>
/// Singleton that returns a couple-question record's subject text and its three answers, looked up
/// by id through GameEnvironment.
/// </summary>
public class CoupleQuestionData
{
    private static CoupleQuestionData instance;
    public static CoupleQuestionData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new CoupleQuestionData();
            }
            return instance;
        }
    }

    public string GetSubject(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<CoupleQuestionDataCell>(id).subject;
    }

    public string[] GetAnswer(int id)
    {
        // The record is fetched three times. Slot 0 always holds answer1, the field marked as the
        // correct answer, and slots 1 and 2 hold the two wrong ones.
        string[] answer = new string[3];
        answer[0] = GameEnvironment.GetInstance.GetRecord<CoupleQuestionDataCell>(id).answer1;
        answer[1] = GameEnvironment.GetInstance.GetRecord<CoupleQuestionDataCell>(id).answer2;
        answer[2] = GameEnvironment.GetInstance.GetRecord<CoupleQuestionDataCell>(id).answer3;
        return answer;
    }
}
