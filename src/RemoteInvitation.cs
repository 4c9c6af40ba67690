/*
 * Holds one invitation's email, code, accepted flag and to-do lists. The values are fixed at
 * construction, exposed read-only and given text forms for display.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tellenia.DeskList
{
    internal class RemoteInvitation {
        private string email;
        private bool accepted;
        private string code;
        private List<TodoList> todoLists;

        public string Email {
            get { return email; }
        }

        public string Code {
            get { return code; }
        }

        /// <summary>
        /// Maps the flag to Yes or Not Yet.
        /// </summary>
        public string AcceptedText {
            get {
                if (!accepted) return "Not Yet";
                else return "Yes";
            }
        }

        public List<TodoList> TodoLists {
            get { return todoLists; }
        }

        /// <summary>
        /// Joins list names with "; ", so lists Home and Work give "Home; Work" and no lists give
        /// an empty string. The list itself must not be null.
        /// </summary>
        public string TodoListsNames {
            get {
                string[] names = new string[todoLists.Count];

                int i = 0;
                foreach (TodoList todo in todoLists) {
                    names[i] = todo.name;
                    i++;
                }

                return (string.Join("; ", names));
            }
        }

        public RemoteInvitation(string email, List<TodoList> todoLists, string code, bool accepted) {
            this.email = email;
            this.code = code;
            this.accepted = accepted;
            this.todoLists = todoLists;
        }
    }

}
