/*
 * Holds one roster row's name, phonetic reading and gender text as read from the spreadsheet.
 */
namespace CLSClassInfo
{
    public struct StudentInfo
    {
        public string Name;
        public string Phonetic;
        public string Gender;

        public StudentInfo(string name, string phonetic, string gender)
        {
            Name = name;
            Phonetic = phonetic;
            Gender = gender;
        }
    }
}
