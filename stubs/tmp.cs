// Stand-in for TextMeshPro: a text that holds the string the scripts show.
namespace TMPro
{
    public class TMP_Text
    {
        public string text = "";
    }
}
