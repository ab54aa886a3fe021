/*
 * Reads and writes exam subject groups, together with the per-subject rows linked to each group,
 * through the one context held in the Db field. AddGroup and EditGroup each run inside a database
 * transaction. They save the group row first, then add one GroupSubject row per incoming checkbox
 * item. EditGroup replaces a group's subject rows as a whole instead of updating them. The query
 * methods return the groups of an exam, the subject rows of every group in an exam, or one group's
 * rows paired with its name.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class ExamGroupSubjectDB
    {
        /// <summary>
        /// Each instance has one context that all its methods share, so an entity loaded or added
        /// by one call stays tracked for the next call on the same instance.
        /// </summary>
        Database1Entities Db = new Database1Entities();

        /// <summary>
        /// Every item in ct becomes a row, checked or not: Status is 1 only when isChecked is true
        /// and 0 otherwise, so unchecked subjects are still stored with their name and weight.
        /// </summary>
        internal void AddGroup(ExamGroupSubject obj, ICollection<SubjectCheckViewModel> ct)
        {
            using (var transaction = Db.Database.BeginTransaction())
            try
            {
                Db.ExamGroupSubjects.Add(obj);
                Db.SaveChanges();
                // The children attach to the group just added (SaveChanges has set obj.Id).
                GroupSubject gs;
                foreach (var item in ct)
                {
                     gs = new GroupSubject();
                    gs.GroupId = obj.Id;
                    gs.SubjectId = item.Id;
                    gs.SubjectName = item.Name;
                    gs.Weight = item.Weight;
                    gs.Status = item.isChecked==true?1:0;
                    Db.GroupSubjects.Add(gs);
                }
                // Both saves are one transaction: a failure here also takes the group back, and the
                // caller gets the exception.
                Db.SaveChanges();
                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Only Name and BigName are copied onto the stored group, and other fields of obj are
        /// ignored; an unknown obj.Id leaves group null, so the assignment throws and the
        /// transaction rolls back.
        /// </summary>
        internal void EditGroup(ExamGroupSubject obj, ICollection<SubjectCheckViewModel> ct)
        {
            using (var transaction = Db.Database.BeginTransaction())
            try
            {
                ExamGroupSubject group = Db.ExamGroupSubjects.Find(obj.Id);
                group.Name = obj.Name;
                group.BigName = obj.BigName;
                Db.SaveChanges();
                // Existing rows are deleted and saved before the new set is inserted, so an empty
                // ct leaves the group with no subjects; a failed insert takes the deletes back.
                List<GroupSubject> li = Db.GroupSubjects.Where(x => x.GroupId == obj.Id).ToList();
                foreach (var item in li)
                {
                    Db.GroupSubjects.Remove(item);
                }
                Db.SaveChanges();
                GroupSubject gs;
                foreach (var item in ct)
                {
                    gs = new GroupSubject();
                    gs.GroupId = obj.Id;
                    gs.SubjectId = item.Id;
                    gs.SubjectName = item.Name;
                    gs.Weight = item.Weight;
                    gs.Status = item.isChecked == true ? 1 : 0;
                    Db.GroupSubjects.Add(gs);
                }
                Db.SaveChanges();
                transaction.Commit();
            }
            catch (Exception)
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// An exam with no groups gives an empty list, but a failed query gives null, because the
        /// exception is caught and dropped.
        /// </summary>
        internal List<ExamGroupSubject> GetExamGroupSubject(int ExamId)
        {
            List<ExamGroupSubject> list = null;
            try
            {
                list = Db.ExamGroupSubjects.Where(x => x.ExamId == ExamId).ToList();
            }
            catch
            {

            }
            return list;
        }

        /// <summary>
        /// Id is compared with ExamId, so the inner join returns the GroupSubject rows of every
        /// group that belongs to that exam, with no group fields attached.
        /// </summary>
        internal List<GroupSubject> GetGroupSubject(int Id)
        {
            List<GroupSubject> li = (from gr in Db.ExamGroupSubjects
                            join subj in Db.GroupSubjects on gr.Id equals subj.GroupId
                   
                            where gr.ExamId == Id
                            select subj).ToList();
            return li;
        }

        /// <summary>
        /// All child rows and the group itself are removed in a single SaveChanges, so they are
        /// deleted together, and the catch only passes the exception on unchanged.
        /// </summary>
        internal void DeleteGroup(int id)
        {
            List<GroupSubject> list;
            try
            {
                // If the id is not found, group is null and the next line throws; nothing is
                // deleted and the caller gets the exception.
                ExamGroupSubject group = Db.ExamGroupSubjects.Find(id);
                list = Db.GroupSubjects.Where(x => x.GroupId == group.Id).ToList();
                foreach (var item in list)
                {
                    Db.GroupSubjects.Remove(item);
                }
                Db.ExamGroupSubjects.Remove(group);
                Db.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The first ToList runs the join in the database into anonymous objects, and the Select
        /// then builds the view models in memory; because the join is inner, a group with no
        /// subject rows yields an empty list.
        /// </summary>
        internal List<GroupSubjectViewModel> GetGroupById(int id)
        {
            List<GroupSubjectViewModel> list =
                (from gr in Db.ExamGroupSubjects
                 join subj in Db.GroupSubjects on gr.Id equals subj.GroupId
                 where gr.Id == id
                 select new { GroupName = gr.Name, GroupId = gr.Id, subjects = subj }).ToList()
                 .Select(x => new GroupSubjectViewModel { GroupName = x.GroupName, GroupId = x.GroupId, subjects = x.subjects }).ToList();
            return list;

        }
    }
}
