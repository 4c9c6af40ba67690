#!/usr/bin/env python3
"""A small stand-in for the to-do synchronization web service that the program (src/SyncOnline.cs)
syncs and shares its to-do lists with. It is not the real service: it keeps accounts, lists, tasks
and invitations in memory only, knows no paid plans (every account has the free limits), and prints
a new invitation's code on stdout, one code a line, instead of mailing it (details go to stderr).

It speaks XML in and out, as SyncOnline builds and reads it. Application errors answer HTTP 200
with <errors><error>text</error></errors>. Authenticated requests carry
"Authorization: Basic base64(api_key + ':X')". Requests may come in proxy form
("POST http://sync-server.example/syncs HTTP/1.1"): routing looks at the URL path alone.

    python3 stubs/sync_server.py [--port 8808]      (listens on 127.0.0.1 only)
"""

import argparse
import base64
import binascii
import secrets
import sys
import threading
import xml.etree.ElementTree as ET
from datetime import datetime, timedelta, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

FREE_LIMIT = 3  # lists owned by, and invitations sent from, an unpaid account
SITE = "http://sync-server.example"
EPOCH = datetime(1970, 1, 1, tzinfo=timezone.utc)
STAMP_FORMAT = "%Y-%m-%dT%H:%M:%S.%fZ"  # pull-at; the client sends it back verbatim as last-pull-at


class AppError(Exception):
    """An application error: answered 200 as <errors> with optional flag elements."""

    def __init__(self, text, **flags):
        super().__init__(text)
        self.text, self.flags = text, flags

    def xml(self):
        root = el("errors")
        for tag, value in self.flags.items():
            root.append(el(tag.replace("_", "-"), value, "boolean" if value == "true" else None))
        for line in self.text.splitlines():
            root.append(el("error", line))
        return root


class NotFound(Exception):
    pass


def el(tag, text=None, kind=None, children=()):
    node = ET.Element(tag)
    if kind:
        node.set("type", kind)
    if text is not None:
        node.text = str(text)
    node.extend(children)
    return node


def text_of(node, path, default=None):
    found = node.find(path) if node is not None else None
    return default if found is None else (found.text or "")


def to_int(value):
    try:
        return int((value or "").strip())
    except ValueError:
        return None


def is_true(value):
    return (value or "").strip().lower() in ("true", "1")


def parse_stamp(value):
    try:
        return datetime.strptime((value or "").strip(), STAMP_FORMAT).replace(tzinfo=timezone.utc)
    except ValueError:
        return EPOCH  # empty or unknown: everything is news


def parse_reminder(value):
    # The client sends "yyyy-MM-dd HH:mm:ssZ" (UTC); "T" as the separator is accepted too.
    try:
        return datetime.fromisoformat((value or "").strip().rstrip("Z").replace("T", " "))
    except ValueError:
        return None


class Store:
    def __init__(self):
        self.lock = threading.Lock()
        self.users = {}        # id -> {id, name, email, password (None: invited person), token}
        self.tokens = {}       # token -> user id
        self.lists = {}        # id -> {id, owner, name, deleted (stamp or None)}
        self.tasks = {}        # id -> {id, list, note, ext, priority, done, reminder, changed, deleted}
        self.invitations = {}  # code -> {code, owner, email, lists, person, accepted (stamp or None)}
        self.ids = {"user": 0, "list": 0, "task": 0}
        self.last_stamp = EPOCH

    def new_id(self, kind):
        self.ids[kind] += 1
        return self.ids[kind]

    def tick(self):
        """Server time, strictly increasing, so changes made in the same instant stay ordered."""
        self.last_stamp = max(datetime.now(timezone.utc), self.last_stamp + timedelta(microseconds=1))
        return self.last_stamp

    # ----- accounts and visibility

    def new_user(self, name, email, password):
        user = {"id": self.new_id("user"), "name": name, "email": email, "password": password,
                "token": secrets.token_hex(20)}
        self.users[user["id"]] = user
        self.tokens[user["token"]] = user["id"]
        return user

    def user_by_email(self, email):
        return next((u for u in self.users.values() if u["email"].lower() == email.lower()), None)

    def user_for(self, header):
        if not header:
            raise AppError("This request needs your API key (HTTP Basic authorization).")
        key = ""
        if header.startswith("Basic "):
            try:
                key = base64.b64decode(header[6:].strip()).decode("utf-8").split(":", 1)[0]
            except (binascii.Error, UnicodeDecodeError):
                pass
        if key not in self.tokens:
            raise AppError("Unknown API key: please log in again.")
        return self.users[self.tokens[key]]

    def grants(self, user):
        """List id -> since when the user can see it (owned: always; shared: when accepted).
        Deleted lists are included, so their removal can be reported."""
        seen = {l["id"]: EPOCH for l in self.lists.values() if l["owner"] == user["id"]}
        for inv in self.invitations.values():
            if inv["person"] == user["id"]:
                for lid in inv["lists"]:
                    seen[lid] = min(seen.get(lid, inv["accepted"]), inv["accepted"])
        return seen

    def visible_lists(self, user):
        grants = self.grants(user)
        return [l for lid, l in sorted(self.lists.items()) if lid in grants and not l["deleted"]]

    def new_list(self, user, name):
        lst = {"id": self.new_id("list"), "owner": user["id"], "name": name, "deleted": None}
        self.lists[lst["id"]] = lst
        return lst

    @staticmethod
    def list_summaries(lists):
        return el("todo-lists", kind="array", children=[
            el("todo-list", children=[el("id", l["id"], "integer"), el("name", l["name"])]) for l in lists])

    # ----- POST /todo_lists

    def create_todo_list(self, auth, doc):
        name = (text_of(doc, "name") or "").strip()
        local_id = text_of(doc, "local-id", "")
        if not name:
            raise AppError("Name can't be blank.")
        if auth:
            user = self.user_for(auth)
            owned = [l for l in self.lists.values() if l["owner"] == user["id"] and not l["deleted"]]
            if len(owned) >= FREE_LIMIT:
                raise AppError("A free account can sync at most %d to-do lists." % FREE_LIMIT,
                               todo_lists_limit_reached="true", todo_lists_addon_url=SITE + "/addons/todo-lists")
            lst = self.new_list(user, name)
            return el("todo-list", children=[el("id", lst["id"], "integer"),
                                             el("local-id", local_id, "integer"), el("name", lst["name"])])
        owner = doc.find("owner-attributes")
        if owner is None:
            raise AppError("Owner attributes are missing (or send your API key to add a list).")
        o_name, email, password = (text_of(owner, t, "").strip() for t in ("name", "email", "password"))
        errors = [msg for missing, msg in ((not o_name, "Name can't be blank."),
                                           (not email, "Email can't be blank."),
                                           (bool(email) and "@" not in email, "Email is invalid."),
                                           (not password, "Password can't be blank."),
                                           (text_of(owner, "password-confirmation", password).strip() != password,
                                            "Password doesn't match confirmation."))
                  if missing]
        existing = self.user_by_email(email) if email else None
        if existing is not None and existing["password"] is not None:
            errors.append("Email has already been taken.")
        if errors:
            raise AppError("\n".join(errors))
        if existing is not None:  # a person who accepted an invitation becomes a full account
            user = existing
            user.update(name=o_name, password=password)
        else:
            user = self.new_user(o_name, email, password)
        lst = self.new_list(user, name)
        return el("todo-list", children=[
            el("id", lst["id"], "integer"), el("local-id", local_id, "integer"), el("name", lst["name"]),
            el("single-access-token", user["token"]),
            el("message-title", "Welcome"),
            el("message-text", "Hello %s, your account is ready: your to-do lists are now synchronized." % o_name),
            el("message-button-text", "OK"),
            el("message-url", SITE + "/welcome")])

    # ----- POST /user_session/authenticate

    def authenticate(self, doc):
        email, password = text_of(doc, "email", "").strip(), text_of(doc, "password", "")
        user = self.user_by_email(email) if email else None
        if user is None or user["password"] is None or user["password"] != password:
            raise AppError("Invalid email or password.", invalid_login="true")
        return el("user-session", children=[el("single-access-token", user["token"]),
                                            self.list_summaries(self.visible_lists(user))])

    # ----- POST /syncs

    def sync(self, user, doc):
        last_pull = parse_stamp(text_of(doc, "last-pull-at"))
        grants = self.grants(user)
        pushed = {}      # list id -> [(task id, local id)]
        touched = set()  # task ids this request pushed or deleted: not echoed back
        attrs = doc.find("todo-lists-attributes")
        for list_node in (list(attrs) if attrs is not None else []):
            lst = self.lists.get(to_int(text_of(list_node, "id")))
            if lst is None or lst["deleted"] or lst["id"] not in grants:
                continue  # gone or not shared: the answer no longer names it
            if is_true(text_of(list_node, "_destroy")):
                lst["deleted"] = self.tick()
                continue
            name = text_of(list_node, "name")  # sent only when it changed
            if name is not None and name.strip():
                lst["name"] = name
            tasks = list_node.find("tasks-attributes")
            for task_node in (list(tasks) if tasks is not None else []):
                tid = to_int(text_of(task_node, "id"))
                task = self.tasks.get(tid)
                if task is not None and (task["list"] != lst["id"] or task["deleted"]):
                    task = None
                touched.add(tid)
                if is_true(text_of(task_node, "_destroy")):
                    if task is not None:
                        task["deleted"] = self.tick()
                    continue
                if task is None:  # new (or deleted meanwhile elsewhere: the edit brings it back)
                    task = {"id": self.new_id("task"), "list": lst["id"], "deleted": None}
                    self.tasks[task["id"]] = task
                    touched.add(task["id"])
                reminder = task_node.find("reminder-attributes")
                task.update(note=text_of(task_node, "note", ""), ext=text_of(task_node, "extended-note", ""),
                            priority=to_int(text_of(task_node, "priority-number")) or 2,
                            done=is_true(text_of(task_node, "done")),
                            reminder=None if reminder is None or is_true(text_of(reminder, "off"))
                            else parse_reminder(text_of(reminder, "date-time")),
                            changed=self.tick())
                local_id = text_of(task_node, "local-id")
                if local_id:
                    pushed.setdefault(lst["id"], []).append((task["id"], local_id))

        pull_at = self.tick()
        grants = self.grants(user)
        lists_node = el("todo-lists", kind="array")
        for lst in self.visible_lists(user):
            since = last_pull if grants[lst["id"]] <= last_pull else EPOCH  # newly shared: all of it
            tasks = [t for _, t in sorted(self.tasks.items()) if t["list"] == lst["id"] and t["id"] not in touched]
            lists_node.append(el("todo-list", children=[
                el("id", lst["id"], "integer"), el("name", lst["name"]),
                el("tasks", kind="array", children=[self.task_xml(t) for t in tasks
                                                    if not t["deleted"] and t["changed"] > since]),
                el("removed-tasks", kind="array", children=[
                    el("removed-task", children=[el("record-id", t["id"], "integer")])
                    for t in tasks if t["deleted"] and t["deleted"] > since]),
                el("pushed-tasks", kind="array", children=[
                    el("pushed-task", children=[el("id", tid, "integer"), el("local-id", local, "integer")])
                    for tid, local in pushed.get(lst["id"], [])])]))
        removed = [l for lid, l in sorted(self.lists.items())
                   if lid in grants and l["deleted"] and l["deleted"] > last_pull]
        return el("sync", children=[
            el("pull-at", pull_at.strftime(STAMP_FORMAT), "datetime"), lists_node,
            el("removed-todo-lists", kind="array", children=[
                el("removed-todo-list", children=[el("record-id", l["id"], "integer")]) for l in removed])])

    @staticmethod
    def task_xml(task):
        node = el("task", children=[
            el("id", task["id"], "integer"), el("note", task["note"]), el("extended-note", task["ext"]),
            el("priority-number", task["priority"], "integer"),
            el("done", "true" if task["done"] else "false", "boolean")])
        if task["reminder"] is not None:
            node.append(el("reminder", children=[
                el("date-time", task["reminder"].strftime("%Y-%m-%d %H:%M:%SZ"), "datetime")]))
        return node

    # ----- invitations

    def invitation_xml(self, inv):
        return el("invitation", children=[
            el("email", inv["email"]), el("code", inv["code"]),
            el("state", "accepted" if inv["accepted"] else "pending"),
            el("todo-lists", kind="array", children=[
                el("todo-list", children=[el("id", lid, "integer")])
                for lid in inv["lists"] if not self.lists[lid]["deleted"]])])

    def list_invitations(self, user):
        return el("invitations", kind="array", children=[
            self.invitation_xml(i) for i in self.invitations.values() if i["owner"] == user["id"]])

    def invite(self, user, doc):
        email = text_of(doc, "email", "").strip()
        ids = [to_int(n.text) for n in doc.findall("todo-list-ids/todo-list-id")]
        if not email or "@" not in email:
            raise AppError("Please give a valid email address.")
        if not ids:
            raise AppError("Please choose at least one to-do list to share.")
        for lid in ids:
            lst = self.lists.get(lid)
            if lst is None or lst["deleted"] or lst["owner"] != user["id"]:
                raise AppError("You are not the owner of this to-do list.", not_the_owner="true")
        if sum(1 for i in self.invitations.values() if i["owner"] == user["id"]) >= FREE_LIMIT:
            raise AppError("A free account can send at most %d invitations." % FREE_LIMIT,
                           invitations_limit_reached="true", invitations_addon_url=SITE + "/addons/invitations")
        inv = {"code": secrets.token_hex(8), "owner": user["id"], "email": email,
               "lists": list(dict.fromkeys(ids)), "person": None, "accepted": None}
        self.invitations[inv["code"]] = inv
        print("invitation %s for %s (to-do lists %s)" % (inv["code"], email, ",".join(map(str, inv["lists"]))),
              file=sys.stderr, flush=True)
        print(inv["code"], flush=True)  # stdout carries the codes alone, one a line ("mailed")
        return self.invitation_xml(inv)

    def remove_invitation(self, user, code):
        inv = self.invitations.get(code)
        if inv is None or inv["owner"] != user["id"]:
            raise AppError("There is no such invitation.")
        del self.invitations[code]
        return el("invitation", children=[el("code", code), el("removed", "true", "boolean")])

    def accept_invitation(self, code):
        inv = self.invitations.get(code)
        if inv is None:
            raise AppError("This invitation was cancelled by the person who sent it.", invitation_cancelled="true")
        if inv["person"] is None:
            person = self.user_by_email(inv["email"]) or self.new_user(inv["email"], inv["email"], None)
            inv["person"], inv["accepted"] = person["id"], self.tick()
        person = self.users[inv["person"]]
        shared = [self.lists[lid] for lid in inv["lists"] if not self.lists[lid]["deleted"]]
        return el("invitation", children=[el("email", inv["email"]), el("single-access-token", person["token"]),
                                          self.list_summaries(shared)])

    # ----- routing

    def handle(self, method, parts, auth, doc):
        def need(d):
            if d is None:
                raise AppError("The request has no XML body.")
            return d

        if method == "POST" and parts == ["todo_lists"]:
            return self.create_todo_list(auth, need(doc))
        if method == "POST" and parts == ["user_session", "authenticate"]:
            return self.authenticate(need(doc))
        if method == "POST" and len(parts) == 3 and parts[0] == "invitations" and parts[2] == "accept":
            return self.accept_invitation(parts[1])
        if method == "POST" and parts == ["syncs"]:
            return self.sync(self.user_for(auth), need(doc))
        if method == "GET" and parts == ["invitations"]:
            return self.list_invitations(self.user_for(auth))
        if method == "POST" and parts == ["invitations"]:
            return self.invite(self.user_for(auth), need(doc))
        if method == "DELETE" and len(parts) == 2 and parts[0] == "invitations":
            return self.remove_invitation(self.user_for(auth), parts[1])
        raise NotFound()


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # keep-alive, and "Expect: 100-continue" is answered
    server_version = "SyncStandIn/1.0"

    def do_GET(self):
        self.dispatch("GET")

    def do_POST(self):
        self.dispatch("POST")

    def do_DELETE(self):
        self.dispatch("DELETE")

    def read_body(self):
        if "chunked" in self.headers.get("Transfer-Encoding", "").lower():
            data = b""
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if size == 0:
                    while self.rfile.readline().strip():
                        pass  # trailers
                    return data
                data += self.rfile.read(size)
                self.rfile.readline()
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def dispatch(self, method):
        body = self.read_body().strip().lstrip(b"\xef\xbb\xbf").strip()
        path = unquote(urlsplit(self.path).path)  # the path alone, also for proxy-form requests
        parts = [p for p in path.split("/") if p]
        store = self.server.store
        status = 200
        try:
            doc = ET.fromstring(body) if body else None
            with store.lock:
                root = store.handle(method, parts, self.headers.get("Authorization"), doc)
        except ET.ParseError as error:
            root = AppError("The request is not well-formed XML (%s)." % error).xml()
        except AppError as error:
            root = error.xml()
        except NotFound:
            status, root = 404, AppError("No such resource: %s %s" % (method, path)).xml()
        data = b'<?xml version="1.0" encoding="UTF-8"?>\n' + ET.tostring(root, encoding="utf-8", xml_declaration=False)
        self.send_response(status)
        self.send_header("Content-Type", "application/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    parser = argparse.ArgumentParser(description="Stand-in for the to-do synchronization web service.")
    parser.add_argument("--port", type=int, default=8808, help="port on 127.0.0.1 (default 8808)")
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True
    server.store = Store()
    print("sync stand-in listening on http://127.0.0.1:%d" % args.port, file=sys.stderr, flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
