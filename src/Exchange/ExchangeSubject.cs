/*
 * Flat copy of Subject used for XML export and import. The Subject constructor copies every field
 * in, and AsSubject copies every field back into a new Subject, so a round trip keeps all values,
 * null scores included. The two types have to gain or lose fields together; a property added to
 * one but not copied here is silently dropped from exchange files.
 */
using System;
using Quavelix.Data.Entities;

namespace Quavelix.Data.Exchange
{
    public class ExchangeSubject
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild instances when reading
        /// an export file; properties absent from the XML keep their defaults, 0 for plain int
        /// scores and null for the int? ones.
        /// </summary>
        public ExchangeSubject()
        {
            
        }

        /// <summary>
        /// A null subject throws NullReferenceException on the first read; every field is a value
        /// type, a string or a nullable, so the copy shares nothing mutable with the source.
        /// </summary>
        public ExchangeSubject(Subject subject)
        {
            Id = subject.Id;
            Nom = subject.Nom;
            Prenom = subject.Prenom;
            DateNaissance = subject.DateNaissance;
            DatePassation = subject.DatePassation;
            RemarquesAnalyse = subject.RemarquesAnalyse;
            RemarquesSuiviDossier = subject.RemarquesSuiviDossier;
            Classe = subject.Classe;
            Ecole = subject.Ecole;
            PcsValue = subject.PcsValue;
            SexeValue = subject.SexeValue;
            // Plain int scores copy straight across; the five nullable ones follow without
            // conversion because Subject declares them int? as well.
            NoteCode = subject.NoteCode;
            NoteComprehension = subject.NoteComprehension;
            NoteCubes = subject.NoteCubes;
            NoteIdentificationConcepts = subject.NoteIdentificationConcepts;
            NoteMatrices = subject.NoteMatrices;
            NoteMemoireChiffres = subject.NoteMemoireChiffres;
            NoteSequenceLettresChiffres = subject.NoteSequenceLettresChiffres;
            NoteSimilitudes = subject.NoteSimilitudes;
            NoteSymboles = subject.NoteSymboles;
            NoteVocabulaire = subject.NoteVocabulaire;
            NoteArithmetiques = subject.NoteArithmetiques;
            NoteBarrage = subject.NoteBarrage;
            NoteCompletionImages = subject.NoteCompletionImages;
            NoteInformation = subject.NoteInformation;
            NoteRaisonnementVerbal = subject.NoteRaisonnementVerbal;
        }

        public Guid Id { get; set; }
        public string Nom { get; set; }
        public string Prenom { get; set; }
        public DateTime? DateNaissance { get; set; }
        public DateTime? DatePassation { get; set; }
        public string RemarquesAnalyse { get; set; }
        public string RemarquesSuiviDossier { get; set; }
        public string Classe { get; set; }
        public string Ecole { get; set; }
        public int PcsValue { get; set; }
        public int SexeValue { get; set; }


        public int? NoteArithmetiques { get; set; }
        public int? NoteBarrage { get; set; }
        public int NoteCode { get; set; }
        public int? NoteCompletionImages { get; set; }
        public int NoteComprehension { get; set; }
        public int NoteCubes { get; set; }
        public int NoteIdentificationConcepts { get; set; }
        public int? NoteInformation { get; set; }
        public int NoteMatrices { get; set; }
        public int NoteMemoireChiffres { get; set; }
        public int? NoteRaisonnementVerbal { get; set; }
        public int NoteSequenceLettresChiffres { get; set; }
        public int NoteSimilitudes { get; set; }
        public int NoteSymboles { get; set; }
        public int NoteVocabulaire { get; set; }

        /// <summary>
        /// Builds a fresh Subject with no link back to this object, so later edits to either side
        /// do not affect the other.
        /// </summary>
        public Subject AsSubject()
        {
            var result = new Subject();

            result.Id = Id;
            result.Nom = Nom;
            result.Prenom = Prenom;
            result.DateNaissance = DateNaissance;
            result.DatePassation = DatePassation;
            result.RemarquesAnalyse = RemarquesAnalyse;
            result.RemarquesSuiviDossier = RemarquesSuiviDossier;
            result.Classe = Classe;
            result.Ecole = Ecole ;
            result.PcsValue = PcsValue;
            result.SexeValue = SexeValue;
            result.NoteCode = NoteCode;
            result.NoteComprehension = NoteComprehension;
            result.NoteCubes = NoteCubes;
            result.NoteIdentificationConcepts = NoteIdentificationConcepts;
            result.NoteMatrices = NoteMatrices;
            result.NoteMemoireChiffres = NoteMemoireChiffres;
            result.NoteSequenceLettresChiffres = NoteSequenceLettresChiffres;
            result.NoteSimilitudes = NoteSimilitudes;
            result.NoteSymboles = NoteSymboles;
            result.NoteVocabulaire = NoteVocabulaire;

            // A new Subject starts with these five scores null, so skipping the copy when null has
            // the same effect as assigning directly: NoteBarrage null leaves result.NoteBarrage
            // null, NoteBarrage 12 sets it to 12.
            if(NoteArithmetiques != null)
            {
                result.NoteArithmetiques = NoteArithmetiques.Value;
            }
            if(NoteBarrage != null)
            {
                result.NoteBarrage = NoteBarrage.Value;
            }
            if (NoteCompletionImages != null)
            {
                result.NoteCompletionImages = NoteCompletionImages.Value;
            }
            if (NoteInformation != null)
            {
                result.NoteInformation = NoteInformation.Value;
            }
            if (NoteRaisonnementVerbal != null)
            {
                result.NoteRaisonnementVerbal = NoteRaisonnementVerbal.Value;
            }


            return result;
        }
    }
}
