# Stand-in for the mail server that DalroZa sends its activation mail through (smtp.yandex.com),
# which can't be reached here: an SMTP server on port 587 of this machine that offers STARTTLS
# and AUTH, accepts the login, and keeps each message it receives in a file under mail/ beside
# this script (sender, recipients, subject, body), also printed to its log.
import asyncio
import email
import email.policy
import os
import sys
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

from web import tls_context

MAIL = os.path.join(os.path.dirname(os.path.abspath(__file__)), "mail")


class Keep:
    async def handle_DATA(self, server, session, envelope):
        message = email.message_from_bytes(envelope.content, policy=email.policy.default)
        text = "From: {}\nTo: {}\nSubject: {}\n\n{}".format(
            envelope.mail_from, ", ".join(envelope.rcpt_tos), message["Subject"],
            message.get_body(("plain",)).get_content())
        os.makedirs(MAIL, exist_ok=True)
        name = os.path.join(MAIL, time.strftime("%Y%m%d-%H%M%S-") + str(len(os.listdir(MAIL)) + 1) + ".txt")
        with open(name, "w", encoding="utf-8") as f:
            f.write(text)
        print("kept " + name + "\n" + text, flush=True)
        return "250 Message accepted"


def accept_login(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


if __name__ == "__main__":
    controller = Controller(Keep(), hostname="127.0.0.1", port=587,
                            tls_context=tls_context(sys.argv[1], sys.argv[2]),
                            authenticator=accept_login, auth_require_tls=True)
    controller.start()
    print("listening on 127.0.0.1:587", flush=True)
    try:
        asyncio.get_event_loop().run_forever()
    finally:
        controller.stop()
