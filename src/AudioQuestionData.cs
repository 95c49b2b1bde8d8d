/// <summary>
/// Lazily created singleton that looks up an audio question record by id through GameEnvironment
/// and returns that record's audio path string.
/// </summary>
public class AudioQuestionData
{
    private static AudioQuestionData instance;
    public static AudioQuestionData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new AudioQuestionData();
            }
            return instance;
        }
    }

    public string GetAudioPath(ushort id)
    {
        return GameEnvironment.GetInstance.GetRecord<AudioQuestionDataCell>(id).audioPath;
    }
}
