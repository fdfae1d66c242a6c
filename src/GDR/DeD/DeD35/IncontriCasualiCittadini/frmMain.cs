/*
 * Runs the encounter window. On Load it applies the localized labels and fills four drop-down
 * lists. It keeps the settlement type of the shared Settaggio.iInsediamento in step with the
 * settlement list. The roll button builds a district from the district list and shows the result
 * of TiraIncontro in the read-only text box. Event handlers only check the type of the sender and
 * pass it to typed overloads, which tell controls apart by their Name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zalmevo.GDR.DeD.DeD35.IncontriCasualiCittadini
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
            // Handlers are attached here, after InitializeComponent has created the controls and
            // before Load fires.
            Eventi();
        }

        #region Eventi

        void Eventi()
        {
            Load += Carica;

            btnTira.Click += Premi;

            comboIncontroInsediamento.SelectedIndexChanged += Seleziona;
        }

        /// <summary>
        /// Only a frmMain sender acts. Labels are set before the lists are filled.
        /// </summary>
        void Carica(object sender, EventArgs e)
        {
            if (sender is Control)
            {
                if (sender is Form)
                {
                    if (sender is frmMain)
                    {
                        NomiForm();

                        ValoriDefault();
                    } else { }
                } else { }
            }
        }

        void Premi(object sender, EventArgs e)
        {
            if (sender is Control)
            {
                Premi((Control)sender);
            }
        }

        void Seleziona(object sender, EventArgs e)
        {
            if (sender is Control)
            {
                Seleziona((Control)sender);
            }
        }
        #endregion Eventi

        #region Stringhe

        void NomiForm()
        {
            Text = Stringhe.sIncontriCasualiCittadini;
            btnTira.Text = Stringhe.sTira;
            lblIncontroAzione.Text = Stringhe.sCercaAzione;
            lblIncontroLivello.Text = Stringhe.sLivelloMedio;
            lblIncontroFamosi.Text = Stringhe.sParticolarmenteFamosi;
            lblIncontroInsediamento.Text = Stringhe.sInsediamento;
            lblIncontroQuartiere.Text = Stringhe.sQuartiere;
        }

        /// <summary>
        /// Filling the settlement list selects index 0. That raises SelectedIndexChanged, so
        /// Seleziona sets the shared settlement type before any roll.
        /// </summary>
        void ValoriDefault()
        {
            Setta(comboIncontroAzione);
            Setta(comboIncontroFamosi);
            Setta(comboIncontroInsediamento);
            Setta(comboIncontroQuartiere);
        }
        #endregion Stringhe

        #region Interazioni
        /// <summary>
        /// Refills one list from its source and tries to restore the previous selection by its
        /// text. The action and fame lists get the three dictionary keys. The settlement and
        /// district lists get the Nome of each non-null entry in their type tables.
        /// </summary>
        void Setta(ComboBox sender)
        {
            if(sender != null)
            {
                string test = string.Empty;
                if (sender.SelectedItem != null)
                {
                    // The current text is read before Clear, because Clear drops the selection.
                    test = sender.SelectedItem.ToString();
                }
                sender.Items.Clear();
                // Lists are told apart only by Name, so each control needs a unique Name.
                if(sender.Name == comboIncontroAzione.Name || sender.Name == comboIncontroFamosi.Name)
                {
                    Dictionary<string, bool?> tmp = null;
                    if(sender.Name == comboIncontroAzione.Name)
                    {
                        tmp = Settaggio.dAzione;
                    } else if(sender.Name == comboIncontroFamosi.Name)
                    {
                        tmp = Settaggio.dFamosi;
                    }
                    if(tmp != null)
                    {
                        foreach(KeyValuePair<string, bool?> s in tmp)
                        {
                            sender.Items.Add(s.Key);
                        }
                    }
                    if(sender.Items.Count > 1)
                    {
                        // With more than one entry, these two lists always go to index 1 and
                        // return, so an earlier choice here is never restored.
                        sender.SelectedIndex = 1;
                        return;
                    }
                } else if (sender.Name == comboIncontroInsediamento.Name)
                {
                    foreach(Insediamento.Tipo t in Insediamento.Tipo.Tipi)
                    {
                        if(t != null)
                        {
                            sender.Items.Add(t.Nome);
                        }
                    }
                } else if (sender.Name == comboIncontroQuartiere.Name)
                {
                    foreach(Insediamento.Quartiere.Tipo t in Insediamento.Quartiere.Tipo.Tipi)
                    {
                        if(t != null)
                        {
                            sender.Items.Add(t.Nome);
                        }
                    }
                }
                // Empty previous text means a first fill, so the first entry is chosen. This
                // throws if the list came out empty.
                if (string.IsNullOrEmpty(test))
                {
                    sender.SelectedIndex = 0;
                }
                else {
                    sender.SelectedItem = test;
                }
            }
        }

        /// <summary>
        /// Forwards only combo boxes and ignores other controls.
        /// </summary>
        void Seleziona(Control sender)
        {
            if(sender != null)
            {
                if (sender is ComboBox)
                {
                    Seleziona( (ComboBox)sender );
                } else { }
            }
        }

        void Seleziona(ComboBox sender)
        {
            if(sender != null)
            {
                if (sender.Name == comboIncontroInsediamento.Name)
                {
                    if (sender.SelectedItem != null)
                    {
                        // Maps the displayed Nome back to a type with getTipo and stores it on the
                        // shared instance that later rolls use.
                        Settaggio.iInsediamento.TipoInsediamento = Insediamento.Tipo.getTipo(comboIncontroInsediamento.SelectedItem.ToString());
                    }
                } else { }

            }
        }

        /// <summary>
        /// Rolls only when all four lists have a selection. Otherwise the text box keeps its
        /// previous text.
        /// </summary>
        void Premi(Control sender)
        {
            if(sender != null)
            {
                if (sender.Name == btnTira.Name)
                {
                    if (comboIncontroInsediamento.SelectedItem != null)
                    {
                        if (comboIncontroQuartiere.SelectedItem != null)
                        {
                            if (comboIncontroAzione.SelectedItem != null)
                            {
                                if (comboIncontroFamosi.SelectedItem != null)
                                {
                                    // Each roll builds a new district with an empty name from the
                                    // selected district type. The party level comes from the
                                    // numeric box, which allows 1 to 30. The two dictionary
                                    // lookups turn the chosen labels into false, null or true. The
                                    // lists were filled from these same dictionaries, so the keys
                                    // are found.
                                    txtIncontro.Text = Settaggio.iInsediamento.TiraIncontro(new Insediamento.Quartiere(string.Empty, Insediamento.Quartiere.Tipo.getQuartiereStandard(comboIncontroQuartiere.SelectedItem.ToString()), ""),
                                                                                            (int)nmrIncontroLivello.Value,
                                                                                            Settaggio.dFamosi[comboIncontroFamosi.SelectedItem.ToString()],
                                                                                            Settaggio.dAzione[comboIncontroAzione.SelectedItem.ToString()]);
                                }
                            }
                        }
                    }
                } else {

                }
            }
        }
        #endregion Interazioni
    }
}
