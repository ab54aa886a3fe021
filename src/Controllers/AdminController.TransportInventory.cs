/*
 * Runs the admin screens for giving a student a school bus and for keeping inventory categories,
 * items and packages, each action creating the matching DB helper and calling it once. Allotting a
 * bus is a chain: the search post finds the student and passes it through TempData to the allot
 * page, whose post saves the allotment and opens a transport fee for the student. Most posts
 * redirect and leave their outcome in TempData under "Message" or "Error", which the next GET page
 * copies into ViewBag. Package forms send their item and price lists as raw form fields, which the
 * actions copy onto the package before saving.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using SchoolManagementSystem.Models;
using Newtonsoft.Json;
using System.Net.Mail;

namespace SchoolManagementSystem.Controllers
{
    public partial class AdminController : Controller
    {
       //bus related actions
        public ActionResult SearchStudentForBus()
        {

            // TempData entries survive one redirect and are removed once read, so an outcome set
            // by the post actions below shows only on the next load of this page.
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            return View();
        }
        [HttpPost]
        public ActionResult SearchStudentForBus(Student student)
        {
            // With no match, the error goes to the GET search page; with a match, the whole
            // Student reaches the allot page through TempData, not through the URL.
            Student std = studentDB.SearchStudent(student);
            if(std == null)
            {
                TempData["Error"] = "Unable to find Student";
                return RedirectToAction("SearchStudentForBus");
            }
            TempData["Student"] = std;
            return RedirectToAction("AllotBusToStudent");
        }
        public ActionResult AllotBusToStudent()
        {
            // TempData is empty when this page is opened directly or reloaded after its first
            // read, so the user goes back to search instead of the action working on a null
            // student.
            Student std = (Student)TempData["Student"];
            if (std == null)
                return RedirectToAction("SearchStudentForBus");
            // The bus is looked up by the student's grade; when that grade has none, the search
            // page shows the grade's name in the error.
            Bus b = new BusesDB().GetBusByGradeId((int)std.GradeId);
            if(b == null)
            {
                TempData["Error"] = "No Bus is Available for Grade " + gradeDB.GetGradeNameById((int)std.GradeId);
                return RedirectToAction("SearchStudentForBus");
            }
            ViewBag.Student = std;
            ViewBag.Bus = b;
            return View();
        }
        [HttpPost]
        public ActionResult AllotBusToStudent(BusStudent stdBus)
        {
            if (ModelState.IsValid)
            {
                // A false result is reported as the bus being already allotted, and in that case
                // no fee is created.
                if (new StudentBusDB().AllotBusToStudent(stdBus))
                {
                    // Each successful allotment opens a transport fee that is owed in full; for
                    // example, a TransportFee of 1500 gives Paid 0 and RemainingAmount 1500.
                    StudentSpecificFee ssf = new StudentSpecificFee();
                    ssf.Paid = 0;
                    ssf.RemainingAmount = stdBus.TransportFee;
                    ssf.StudentId = stdBus.StudentId;
                    ssf.Type = "Transport Fee";
                    new StudentSpecificFeeDB().AddStudentSpecificFee(ssf);
                    TempData["Message"] = "Bus Alloted To Student";
                }
                else
                {
                    TempData["Error"] = "Unable to Allot Bus. Bus is already Alloted To Student";
                }
                
            }
            else
            {
                TempData["Error"] = "Unable to Alloted bus. Invalid Arguments";
            }
            // Every outcome returns to the search page, which shows whichever of Message or Error
            // was set.
            return RedirectToAction("SearchStudentForBus");
        }
        //inventory category
        public ActionResult AddInventoryCateogry()
        {

            return View();
        }
        [HttpPost]
        public ActionResult AddInventoryCateogry(InventoryCategory cat)
        {
            InventoryCategoryDB catDB = new InventoryCategoryDB();
            catDB.AddNewCategory(cat);
            // After adding, the blank form is shown again with no redirect and no message.
            return View();
        }
        public ActionResult ListAllInventoryCategories()
        {
            InventoryCategoryDB catDB = new InventoryCategoryDB();
            return View(catDB.GetCategoryList());
        }
        public ActionResult EditInventoryCategory(int id)
        {
            InventoryCategoryDB catDB = new InventoryCategoryDB();
            InventoryCategory cat = catDB.GetInventoryCategory(id);
            return View(cat);
        }
        [HttpPost]
        public ActionResult EditInventoryCategory(InventoryCategory cat)
        {
            InventoryCategoryDB catDB = new InventoryCategoryDB();
            catDB.EditCategory(cat);
            return RedirectToAction("ListAllInventoryCategories");
        }
        public ActionResult DeleteInventoryCategory(int id)
        {
            InventoryCategoryDB catDB = new InventoryCategoryDB();
            catDB.DeleteCategory(id);
            return RedirectToAction("ListAllInventoryCategories");
        }
        //inventory item
        public ActionResult AddNewInventoryItem()
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            // The add form needs the category and grade lists plus the id of the category named
            // "uniform", which is looked up again on every request.
            ViewBag.CategorySelectList = new InventoryCategoryDB().GetCategorySelectList();
            ViewBag.GradeSelectList = gradeDB.GetGradeSelectList();
            ViewBag.UniformValue = new InventoryCategoryDB().GetCategoryIdByName("uniform");
            return View();
        }
        [HttpPost]
        public ActionResult AddNewInventoryItem(InventoryItem item)
        {
            if (ModelState.IsValid)
            {
                InventoryItemDB invenDB = new InventoryItemDB();
                // Only a valid item is saved; either way the form reloads with the outcome in
                // TempData.
                invenDB.AddNewItem(item);
                TempData["Message"] = "New Item Added";
            }
            else
            {
                TempData["Error"] = "Unable to Add New Item, Invalid parameters";
            }
            return RedirectToAction("AddNewInventoryItem");
        }
        public ActionResult EditInventoryItem(int id)
        {
            // Supplies the same lookups as the add form so that the edit view can render the same
            // fields.
            ViewBag.UniformValue = new InventoryCategoryDB().GetCategoryIdByName("uniform");
            ViewBag.CategorySelectList = new InventoryCategoryDB().GetCategorySelectList();
            ViewBag.GradeSelectList = gradeDB.GetGradeSelectList();
            InventoryItemDB iiDB = new InventoryItemDB();
            InventoryItem iItem = iiDB.GetItemById(id);
            return View(iItem);
        }
        [HttpPost]
        public ActionResult EditInventoryItem(InventoryItem iItem)
        {
            if (ModelState.IsValid)
            {
                InventoryItemDB iiDB = new InventoryItemDB();
                iiDB.EditItem(iItem);
                TempData["Message"] = "Item Updated Successfully";
            }
            else
            {
                TempData["Error"] = "Unable to Update Item. Invalid parameter";
            }
            // Both outcomes land on the item list, which reads Message and Error from TempData.
            return RedirectToAction("ListAllInventoryItems");
        }

        public ActionResult DeleteInventoryItem(int id)
        {
            InventoryItemDB iiDB = new InventoryItemDB();
            iiDB.DeleteItem(id);
            TempData["Message"] = "Item Deleted";
            return RedirectToAction("ListAllInventoryItems");
        }
        public ActionResult CreateInventoryPackage()
        {
            ViewBag.GradeSelectList = gradeDB.GetGradeSelectList();
            return View();
        }
        [HttpPost]
        public ActionResult CreateInventoryPackage2(InventoryPackage iPack)
        {

            // Items and prices come from the raw form fields "items" and "ItemPriceList" and
            // overwrite whatever binding put in ItemList and ItemPriceList. ModelState was filled
            // during binding, so these assignments do not change IsValid.
            string itemDDList = Request["items"];

            string itemPriceList = Request["ItemPriceList"];
            iPack.ItemList = itemDDList;
            iPack.ItemPriceList = itemPriceList;
            if (ModelState.IsValid)
            {
                InventoryPackageDB iPackDB = new InventoryPackageDB();
                iPackDB.AddNewInventoryPackage(iPack);
            }
            return RedirectToAction("CreateInventoryPackage");
        }
        public ActionResult ListAllInventoryPackageInGrade(int id)
        {
            InventoryPackageDB iPckDB = new InventoryPackageDB();

            return View(iPckDB.GetInventoryPackageViewModelInGrade(id));
        }
        /// <summary>
        /// Returns the items of grade id as JSON; AllowGet is needed because MVC refuses JSON
        /// results to GET requests by default.
        /// </summary>
        public JsonResult GetAllItemsInGrade(int id)
        {
            InventoryItemDB iItDB = new InventoryItemDB();
            List<InventoryItem> iItems = iItDB.GetAllInventoryItemsInGrade(id);
            ListInventoryItemsViewModel iModel = new ListInventoryItemsViewModel();
            List<ListInventoryItemsViewModel> itemsViewModel = iModel.GetInventoryItemsViewModel(iItems);
            return Json(itemsViewModel, JsonRequestBehavior.AllowGet);
        }
        public ActionResult ViewInventoryItemsInPackage(int id)
        {
            InventoryPackageDB ipDB = new InventoryPackageDB();
            List<InventoryItem> items = ipDB.GetAllItemsInPackage(id);

            ListInventoryItemsViewModel vnModel = new ListInventoryItemsViewModel();

            // Reuses the ListAllInventoryItems view with only this package's items; Message and
            // Error are not copied here.
            return View("ListAllInventoryItems",vnModel.GetInventoryItemsViewModel(items));

        }
        public ActionResult EditInventoryPackage(int id)
        {
            ViewBag.GradeSelectList = gradeDB.GetGradeSelectList();
            // The package's current items go to the view in ViewBag.VmInvenList, separately from
            // the package model built by GetPackageItems.
            List<InventoryItem> items = new InventoryPackageDB().GetAllItemsInPackage(id);
            List<ListInventoryItemsViewModel> itemViewModel = new ListInventoryItemsViewModel().GetInventoryItemsViewModel(items);
            ViewBag.VmInvenList = itemViewModel;
            return View(new PackageItemsViewModel().GetPackageItems(id));
        }
        [HttpPost]
        public ActionResult EditInventoryPackage(InventoryPackage iPack)
        {

            // Uses the same raw-field handling as CreateInventoryPackage2: the form lists replace
            // the bound ones before the ModelState check, and the list page follows whether or not
            // the edit was saved.
            string itemDDList = Request["items"];

            string itemPriceList = Request["ItemPriceList"];
            iPack.ItemList = itemDDList;
            iPack.ItemPriceList = itemPriceList;
            if (ModelState.IsValid)
            {
                InventoryPackageDB iPackDB = new InventoryPackageDB();
                iPackDB.EditInventoryPackage(iPack);
            }
            return RedirectToAction("ListAllInventoryPackage");
        }
        public ActionResult DeleteInventoryPackage(int id)
        {
            new InventoryPackageDB().DeleteInventoryPackage(id);
            return RedirectToAction("ListAllInventoryPackage");
        }
        public ActionResult ListAllInventoryPackage()
        {
            InventoryPackageDB iPackDB = new InventoryPackageDB();
            return View(iPackDB.GetInventoryPackageViewModel());
        }
        public ActionResult ListAllInventoryItems()
        {
            ViewBag.Message = TempData["Message"];
            ViewBag.Error = TempData["Error"];
            InventoryItemDB iItDB = new InventoryItemDB();
            List<InventoryItem> iItems = iItDB.GetAllInventoryItems();
            ListInventoryItemsViewModel iModel = new ListInventoryItemsViewModel();
            List<ListInventoryItemsViewModel> viewModel = iModel.GetInventoryItemsViewModel(iItems);

            return View(viewModel);
        }
        public ActionResult OrderInventoryPackage(int id, int studentId)
        {
            // Places an order for a package on behalf of studentId: the order is dated today with
            // the time cut off, starts as "pending" and charges the package's full price.
            InventoryPackage iP = new InventoryPackageDB().GetInventoryPackageById(id);
            InventoryOrder io = new InventoryOrder();
            io.OrderDate = DateTime.Now.Date;
            io.OrderStatus = "pending";
            io.PackageId = iP.Id;
            io.Payment = iP.PackagePrice;
            io.StudentId = studentId;
            new InventoryOrderDB().AddNewOrder(io); //insert into order
            // After the order is stored, the stock of the package's items is reduced using the
            // same ItemList string that the package forms saved.
            new InventoryItemDB().DecreaseItemsQuantity(iP.ItemList);
            return RedirectToAction("ListAllInventoryPackage");
        }
    }
}
