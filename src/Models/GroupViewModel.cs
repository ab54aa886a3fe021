/*
 * Combines a group's subjects, exam groups and the subjects still free to add.
 */
using System.Collections.Generic;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class GroupViewModel
    {
        public List<GroupSubject> groupSubject { get; set; }
        public List<Subject> subjects { get; set; }
        public List<ExamGroupSubject> examGroupSubject { get; set; }
        /// <summary>
        /// Keeps in subjects only the entries of s whose Id matches no non-null SubjectId in g. For
        /// example, s ids 1,2,3 and g SubjectIds 2,null give 1,3. A null s gives an empty list.
        /// </summary>
        public GroupViewModel(List<Subject> s,List<GroupSubject>g,List<ExamGroupSubject> sg)
        {
            groupSubject = g;
            examGroupSubject = sg;
            subjects = new List<Subject>();
            if (s != null)
            {
                foreach (var su in s)
                {
                    bool Flag = true;
                    foreach (var gs in groupSubject)
                    {
                        if (gs.SubjectId == su.Id && gs.SubjectId != null)
                        {
                            Flag = false;
                        }

                    }
                    if (Flag)
                    {
                        subjects.Add(su);
                    }
                }
            }
           
        }
    }
}
