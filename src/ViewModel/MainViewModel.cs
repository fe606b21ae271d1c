/*
 * View model for the diploma editor: it keeps the list of stored Diplom records and the one being
 * edited in Dipl, and exposes commands bound to the UI. Create, read, update and delete go through
 * IDataService. A Diplom sent with SendDiplom, or by anyone else through the MVVM Light Messenger,
 * replaces Dipl. Printing and checking hand Dipl and the tab index last reported by
 * TabSelectionChangedCommand to a new DocPDF.
 */
using Diploma.MessageInfrastructure;
using Diploma.Model;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Diploma.ViewModel
{
    public class MainViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private IDataService _serviceProxy;

        /// <summary>
        /// Tab index from the UI; DocPDF treats 0 as the D document and any other value as the FB
        /// document.
        /// </summary>
        int _CurrentTab;
        public ObservableCollection<Diplom> Diploms
        {
            get
            {
                return _Diploms;
            }
            set
            {
                _Diploms = value;
                RaisePropertyChanged("Diploms");
            }
        }
        private ObservableCollection<Diplom> _Diploms;

        public Diplom Dipl
        {
            get { return _Dipl; }
            set
            {
                _Dipl = value;
                RaisePropertyChanged("Dipl");

            }
        }
        private Diplom _Dipl;


        public Grade Grad
        {
            get { return _Grad; }
            set
            {
                _Grad = value;
                RaisePropertyChanged("Grad");
            }
        }
        private Grade _Grad;

        public string DiplomFio
        {
            get { return _DiplomFio; }
            set
            {
                _DiplomFio = value;
                RaisePropertyChanged("DiplomFio");

            }
        }

        private string _DiplomFio;

        public RelayCommand ReadAllCommand { get; set; }
        public RelayCommand<Diplom> SaveCommand { get; set; }
        public RelayCommand<Diplom> DeleteCommand { get; set; }
        public RelayCommand NewCommand { get; set; }
        public RelayCommand SearchCommand { get; set; }
        public RelayCommand<Diplom> SendDiplomCommand { get; set; }
        public RelayCommand HelpCommand { get; set; }
        public RelayCommand ParamsCommand { get; set; }
        public RelayCommand PrintCommand { get; set; }
        public RelayCommand CheckCommand { get; set; }
        public ICommand TabSelectionChangedCommand { get; set; }

        /// <summary>
        /// Starts with an empty list and a blank Dipl dated today, then registers for Diplom
        /// messages.
        /// </summary>
        public MainViewModel(IDataService servPxy)
        {
            _serviceProxy = servPxy;
            Diploms = new ObservableCollection<Diploma.Model.Diplom>();
            Dipl = new Diploma.Model.Diplom();
            Dipl.D3 = DateTime.Now;
            Dipl.F3 = DateTime.Now;
            Dipl.F4 = DateTime.Now;


            ReadAllCommand = new RelayCommand(GetDiploms);
            SaveCommand = new RelayCommand<Diplom>(SaveDiplom, CanSaveDiplom);
            DeleteCommand = new RelayCommand<Diplom>(DeleteDiplom, CanDeleteDiplom);
            NewCommand = new RelayCommand(NewDiplom, CanNewDiplom);
            SearchCommand = new RelayCommand(SearchDiplom);

            HelpCommand = new RelayCommand(Help);
            ParamsCommand = new RelayCommand(Params);

            PrintCommand = new RelayCommand(Print);
            CheckCommand = new RelayCommand(Check);
            SendDiplomCommand = new RelayCommand<Diplom>(SendDiplom);

            TabSelectionChangedCommand = new RelayCommand<Object>(SetCurrentTab);

            ReceiveDiplom();

        }

        /// <summary>
        /// The command parameter must be a boxed int, or the cast throws InvalidCastException.
        /// </summary>
        private void SetCurrentTab(object parameter)
        {
            _CurrentTab =(int)parameter;
        }

        

        /// <summary>
        /// Tests Dipl, not the command argument. Saving requires both D1 and F1 to be non-empty;
        /// the non-short-circuit &amp; evaluates both sides.
        /// </summary>
        private bool CanSaveDiplom(Diploma.Model.Diplom arg)
        {
            return (!string.IsNullOrEmpty(Dipl.D1) & !string.IsNullOrEmpty(Dipl.F1));

        }

        /// <summary>
        /// Only a stored diplom (Id not 0) can be turned into a new one.
        /// </summary>
        private bool CanNewDiplom()
        {
            return (this.Dipl.Id != 0);
        }

        /// <summary>
        /// Replaces Dipl with a new Diplom carrying D2–D6 and F2–F8 over. Id, D1, F0 and F1 are not
        /// copied, so the next record shares dates, shared text and grades but needs new personal
        /// fields.
        /// </summary>
        private void NewDiplom()
        {

            // Grades are snapshotted before Dipl is replaced.
            List<Grade> grds = new List<Grade>();
            foreach (var grs in Dipl.Grades)
            { grds.Add(grs); }

            Diplom dplNew = new Diplom();
                dplNew.D2 = Dipl.D2;
                dplNew.D3 = Dipl.D3;
                dplNew.D4 = Dipl.D4;
                dplNew.D5 = Dipl.D5;
                dplNew.D6 = Dipl.D6;
                dplNew.F2 = Dipl.F2;
                dplNew.F3 = Dipl.F3;
                dplNew.F4 = Dipl.F4;
                dplNew.F5 = Dipl.F5;
                dplNew.F6 = Dipl.F6;
                dplNew.F7 = Dipl.F7;
                dplNew.F8 = Dipl.F8;
            Dipl = dplNew;
                
                foreach (var grd in grds)
                {
                  
                        // Each grade is a new object with Id 0, so saving the new diplom creates
                        // grade rows rather than reusing the old ones.
                        Grade grnew = new Grade();
                    grnew.Id = 0;
                    grnew.Name = grd.Name;
                    grnew.NbHours = grd.NbHours;
                    grnew.Mark = grd.Mark;
                    dplNew.Grades.Add(grnew);
               
                }
            
        }
        private bool CanDeleteDiplom(Diploma.Model.Diplom arg)
        {
            return (this.Dipl.Id != 0);
        }

        /// <summary>
        /// Asks for confirmation. A stored diplom is deleted through the service and removed from
        /// the list, and in every confirmed case editing continues with a NewDiplom copy.
        /// </summary>
        private void DeleteDiplom(Diplom obj)
        {
            if (MessageBox.Show("Удалить?", "Потверждение", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;
            if (obj.Id != 0)
            {
                this._serviceProxy.DeleteDiplom(obj);
                // Removes the current Dipl, not obj, from the list.
                this.Diploms.Remove(Dipl);
            }
    

                NewDiplom();
        }

        GalaSoft.MvvmLight.ViewModelBase _currentViewModel;

        public GalaSoft.MvvmLight.ViewModelBase CurrentViewModel
        {
            get
            {
                return _currentViewModel;
            }
            set
            {
                // Setting the same view model again raises no change notification.
                if (_currentViewModel == value)
                    return;
                _currentViewModel = value;
                RaisePropertyChanged("CurrentViewModel");
            }
        }

        private void GetDiploms()
        {
            // The wait cursor stays on while the list is rebuilt from the service.
            using (new WpfWaitCursor())
            {
                this.Diploms.Clear();
                foreach (Diploma.Model.Diplom dpl in _serviceProxy.GetDiploms())
                {
                    this.Diploms.Add(dpl);
                }
                
            }
                
        }

        /// <summary>
        /// Id 0 means unsaved, so it is created and gets the Id the service returns. Any other Id
        /// is updated in place.
        /// </summary>
        private void SaveDiplom(Diplom dpl)
        {
            if (dpl.Id == 0)
            {
                dpl.Id = this._serviceProxy.CreateDiplom(dpl);

                // A returned Id of 0 is treated as a failed create, and the record is not listed.
                if (dpl.Id != 0)
                {
                    this.Diploms.Add(Dipl);
                }
            }
            else
            {
                this._serviceProxy.UpdateDiplom(dpl);
            }
                // After saving, editing continues on a copy that keeps the shared fields.
                NewDiplom();
                this.RaisePropertyChanged("Dipl");
        }

        private void SearchDiplom()
        {
            this.Diploms.Clear();
            // Lists diploms whose F1 starts with DiplomFio; an empty or null DiplomFio matches
            // all.
            foreach (Diploma.Model.Diplom dpl in _serviceProxy.GetDiploms().Where(e=>e.F1.StartsWith(this.DiplomFio ?? "")))
            {
                this.Diploms.Add(dpl);
            }


        }

        /// <summary>
        /// A null argument sends nothing.
        /// </summary>
        private void SendDiplom(Diploma.Model.Diplom dpl)
        {
            DiplomMessageCommunicator dplcom;
            
            if (dpl != null)
            {
                dplcom = new DiplomMessageCommunicator();
                dplcom.Dpl = dpl;
                Messenger.Default.Send<DiplomMessageCommunicator>(dplcom);
            }
        }



        private void ReceiveDiplom()
        {

            if (Dipl != null)
            { 
                 // Every DiplomMessageCommunicator sent through Messenger.Default, including those
                 // from SendDiplom here, replaces Dipl with its Dpl.
                 Messenger.Default.Register<Diploma.MessageInfrastructure.DiplomMessageCommunicator>(this, (dpl) =>
            {
                Dipl = dpl.Dpl;
            });
            }

        }



        private void Help()
        {
            Dialog dlg = new Dialog(typeof(SubHelpViewModel));
            dlg.ShowDialog();

        }

        private void Params()
        {
            Dialog dlg = new Dialog(typeof(ParamsViewModel));
            dlg.ShowDialog();

        }

        private void Print()
        {
               

                 // A new DocPDF per call, so it always prints the current Dipl.
                 DocPDF docPdf = new DocPDF(Dipl);
                 docPdf.Print(_CurrentTab);



        }
       


        private void Check()
        {
                // Builds a DocPDF for the current Dipl and runs the preview for the current tab.
                DocPDF docPdf = new DocPDF(Dipl);
                docPdf.Check(_CurrentTab);
        }

    }
}
