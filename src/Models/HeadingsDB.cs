/*
 * Stores, reads and updates Heading rows through one context per instance. AddHeadings inserts a
 * row and GetHeading finds one by exam id. EditHeadings loads the stored row by key, copies the
 * display fields onto it and saves.
 */
using System;
using System.Linq;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class HeadingsDB
    {
        Database1Entities DB = new Database1Entities();
        /// <summary>
        /// Inserts and saves at once. Any save error reaches the caller.
        /// </summary>
        internal void AddHeadings(Heading head)
        {
           

            DB.Headings.Add(head);
            DB.SaveChanges();


        }
        /// <summary>
        /// Returns the first heading whose ExamId equals id, or null if none does. With no
        /// ordering, which row wins among several for one exam is not fixed.
        /// </summary>
        internal Heading GetHeading(int id)
        {
            Heading g= null;
            try
            {

                 g = DB.Headings.Where(x => x.ExamId == id).FirstOrDefault();
                return g;
            }
            catch (Exception e)
            {
                // A bare throw rethrows the same exception with its stack trace, so the catch
                // changes nothing for the caller.
                throw;
            }

        }

         internal void EditHeadings(Heading head)
        {
            // A missing Id makes Find return null; that error and any save error reach the
            // caller.
            try
            {
                // Only the heading, color and status fields are copied. ExamId and Id stay as
                // stored, so an edit cannot move a heading to another exam.
                Heading headingToedit = DB.Headings.Find(head.Id);
                headingToedit.GradeColor = head.GradeColor;
                headingToedit.GradeHeading = head.GradeHeading;
                headingToedit.GradeStatus = head.GradeStatus;

                headingToedit.CreditHoursColor = head.CreditHoursColor;
                headingToedit.CreditHoursHeading = head.CreditHoursHeading;
                headingToedit.CreditHoursStatus = head.CreditHoursStatus;

                headingToedit.TermworkColor = head.TermworkColor;
                headingToedit.TermworkHeading = head.TermworkHeading;
                headingToedit.TermworkStatus = head.TermworkStatus;

                headingToedit.TermworkTotalColor = head.TermworkTotalColor;
                headingToedit.TermworkTotalHeading = head.TermworkTotalHeading;
                headingToedit.TermworkTotalStatus = head.TermworkTotalStatus;

                headingToedit.ExamsColor = head.ExamsColor;
                headingToedit.ExamsHeading = head.ExamsHeading;
                headingToedit.ExamsStatus = head.ExamsStatus;

                headingToedit.ExamsTotalColor = head.ExamsTotalColor;
                headingToedit.ExamsTotalHeading = head.ExamsTotalHeading;
                headingToedit.ExamsTotalStatus = head.ExamsTotalStatus;

                headingToedit.QuarterPercentageColor = head.QuarterPercentageColor;
                headingToedit.QuarterPercentageHeading = head.QuarterPercentageHeading;
                headingToedit.QuarterPercentageStatus = head.QuarterPercentageStatus;

                headingToedit.QuarterTotalColor = head.QuarterTotalColor;
                headingToedit.QuarterTotalHeading = head.QuarterTotalHeading;
                headingToedit.QuarterTotalStatus = head.QuarterTotalStatus;

                headingToedit.EvaluationColor = head.EvaluationColor;
                headingToedit.EvaluationHeading = head.EvaluationHeading;
                headingToedit.EvaluationStatus = head.EvaluationStatus;

                // The row is tracked by this context, so SaveChanges writes only the columns that
                // changed.
                DB.SaveChanges();

            }
            catch (Exception e)
            {
                throw;
            }

        }
    }
}
