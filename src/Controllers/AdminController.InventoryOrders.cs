/*
 * Places inventory orders for a student and lists pending orders. Also declares the database
 * helpers that every AdminController action uses. An order is recorded only while stock remains,
 * and each order then lowers the item's quantity.
 */
using System;
using System.Web;
using System.Web.Mvc;
using SchoolManagementSystem.Models;
using Newtonsoft.Json;
using SendGrid;

namespace SchoolManagementSystem.Controllers
{
    public partial class AdminController : Controller
    {

        public ActionResult OrderInventoryItem(int id, int studentId)
        {
            var item = new InventoryItemDB().GetItemById(id);
            // An order is created only while stock is above zero. It is priced at the item's
            // SalePrice and starts as "pending". With no stock, the action just returns to the
            // item list without a notice.
            if(item.Quantity > 0)
            {
                var newOrder = new InventoryOrder();
                newOrder.OrderDate = DateTime.Now.Date;
                newOrder.OrderStatus = "pending";
                newOrder.ItemId = item.Id;
                newOrder.Payment = item.SalePrice;
                newOrder.StudentId = studentId;
                new InventoryOrderDB().AddNewOrder(newOrder);
                // The item id is passed to the quantity update as a string.
                new InventoryItemDB().DecreaseItemsQuantity(item.Id + "");
            }            
            return RedirectToAction("ListAllInventoryItems");
        }

        public ActionResult ViewAllInventoryItems()
        {
            return View(new InventoryOrderDB().GetAllPendingInventoryOrders());
        }

        /// <summary>
        /// These helpers are created with each controller instance, which MVC builds per request,
        /// so nothing stored on them outlives one request. marksHeadingViewModel is filled by
        /// PreviewResultCard.
        /// </summary>
        BatchDB batchDB = new BatchDB();
        ClassDB classDB = new ClassDB();
        EmployeeDB employeeDB = new EmployeeDB();
        GradeDB gradeDB = new GradeDB();
        StudentDB studentDB = new StudentDB();
        SubjectDB subjectDB = new SubjectDB();
        Email email = new Email();
        GradeTeachStud gts=new GradeTeachStud();
        GradeSubjectDB gradeSubjectDB = new GradeSubjectDB();
        ClassSubjectTeacherDB classSubjectTeacherDB = new ClassSubjectTeacherDB();
        SMS sms = new SMS();
        ExamDB examDB = new ExamDB();
        MarksFormatDB marksFormatDB = new MarksFormatDB();
        HeadingsDB headingsDB = new HeadingsDB();
        ExamGroupSubjectDB examGroupSubjectDB = new ExamGroupSubjectDB();
        MarksHeadingViewModel marksHeadingViewModel = new MarksHeadingViewModel();
        GradeFeeDB gradeFeeDB = new GradeFeeDB();
        StudentMarksDB studentMarksDB = new StudentMarksDB();
     
       
    }
}
