/*
 * Stored record for one subject: identity, personal and school fields, free-text remarks, two int
 * values and fifteen Note scores, persisted in the object database and mirrored field for field by
 * ExchangeSubject.
 */
using System;

namespace Quavelix.Data.Entities
{
    [System.Serializable]
    public class Subject
    {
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


        /// <summary>
        /// Five scores are int? and stay null until set; the other ten are plain int, so an unset
        /// one reads as 0 and cannot be told from a real zero.
        /// </summary>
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

    }
}
